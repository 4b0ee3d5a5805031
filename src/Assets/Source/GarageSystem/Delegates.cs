/*
 * Declares the garage's onPurchase delegate, which carries one object value.
 */
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.GameData.Components;
using Assets.Source.DataControl.ProfileData.Components;
using UnityEngine;

namespace Assets.Source.GarageSystem
{
    public delegate void onPurchase(object val);
}
