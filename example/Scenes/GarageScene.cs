/*
 * Builds the garage scene: a scenes master, the garage master and an asset renderer as root
 * objects, then a canvas whose UiMaster is given the garage panel, the specs bars, the control
 * panel and the list of sub-panels. Button actions point at UiMaster, GarageMaster and
 * ScenesMaster methods, and the sub-panels begin hidden until a navigation button shows one
 * through openPanel.
 */
using System.Collections.Generic;
using Assets.Source.Game.Scenes;
using Assets.Source.GarageSystem;
using Assets.Source.UI;
using Assets.Source.UI.Base;
using Assets.Source.UI.Components;
using Assets.Source.UI.Master;
using Assets.Source.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace TrafficRacer.Example
{
    public static partial class Scenes
    {
        // garage: the cars on their turntable, the control and specs panels, the paint, wheels,
        // upgrades and add-cash panels, and the buttons that open them.
        private static void garage()
        {
            ScenesMaster scenes = Kit.add<ScenesMaster>("ScenesMaster");
            GarageMaster garageMaster = Kit.add<GarageMaster>("Garage");
            Kit.add<AssetRenderer>("AssetRenderer");

            // The canvas object is both the UI root and the holder of UiMaster.
            Transform canvas = Kit.panel("GarageCanvas").transform;
            UiMaster uiMaster = canvas.gameObject.AddComponent<UiMaster>();
            uiMaster.rootPanel = canvas.gameObject;
            uiMaster.garagePanel = Kit.panel("GaragePanel", canvas);
            Transform garagePanel = uiMaster.garagePanel.transform;

            SpecsBarPanel specs = Kit.panel("SpecsBarPanel", garagePanel).AddComponent<SpecsBarPanel>();
            // The out arguments write the built parts straight into the SpecsBarPanel fields, one
            // set per stat.
            specsBar(specs, "Speed", out specs.speedBarParent, out specs.speedBarFillImage, out specs.speedBarMarkerImage, out specs.speedBarValueText);
            specsBar(specs, "Handling", out specs.handlingBarParent, out specs.handlingBarFillImage, out specs.handlingBarMarkerImage, out specs.handlingBarValueText);
            specsBar(specs, "Braking", out specs.brakingBarParent, out specs.brakingBarFillImage, out specs.brakingBarMarkerImage, out specs.brakingBarValueText);

            ControlPanel control = Kit.panel("ControlPanel", garagePanel).AddComponent<ControlPanel>();
            control.prevCarButton = Kit.button("PrevCarButton", control.transform, () => uiMaster.switchCar(-1));
            control.prevCarButtonImage = control.prevCarButton.GetComponent<Image>();
            control.nextCarButton = Kit.button("NextCarButton", control.transform, () => uiMaster.switchCar(1));
            control.nextCarButtonImage = control.nextCarButton.GetComponent<Image>();
            control.playButton = Kit.button("PlayButton", control.transform, uiMaster.startGame);
            // Play has two wired methods on the same onClick: starting the game and the garage
            // master's ad call.
            control.playButton.onClick.AddListener(garageMaster.playButtonAd);
            control.playButtonImage = control.playButton.GetComponent<Image>();
            // The buy and buy-car buttons get no wired method, only their own components and the
            // click sound.
            control.buyButton = Kit.button("BuyButton", control.transform);
            control.buyButton.gameObject.AddComponent<BuyButton>();
            control.unlockPanel = Kit.panel("UnlockPanel", control.transform);
            Kit.button("BuyCarButton", control.unlockPanel.transform).gameObject.AddComponent<BuyCarButton>();
            control.navigationPanel = Kit.panel("NavigationPanel", control.transform);

            // List order is the index openPanel uses: 0 paint, 1 wheels, 2 upgrades; the add-cash
            // panel at 3 has no navigation button.
            List<BasePanel> panels = new List<BasePanel>();
            panels.Add(subPanel<PaintPanel>("PaintPanel", canvas));
            panels.Add(subPanel<WheelsPanel>("WheelsPanel", canvas));
            panels.Add(subPanel<UpgradesPanel>("UpgradesPanel", canvas));
            AddCashPanel addCash = subPanel<AddCashPanel>("AddCashPanel", canvas);
            Kit.text("AddCashText", addCash.transform, "No store is available: nothing was bought.");
            Kit.button("CloseAddCashButton", addCash.transform, addCash.closePanel);
            panels.Add(addCash);
            uiMaster.panels = panels;

            Transform navigation = control.navigationPanel.transform;
            Kit.button("PaintsButton", navigation, () => openPanel(panels, 0));
            Kit.button("WheelsButton", navigation, () => openPanel(panels, 1));
            Kit.button("UpgradesButton", navigation, () => openPanel(panels, 2));
            // The menu button sits on the garage panel itself, not in the navigation panel.
            Kit.button("MenuButton", garagePanel, scenes.loadMenuScene);
        }

        private static void specsBar(SpecsBarPanel specs, string stat, out RectTransform parent, out Image fill, out Image marker, out Text value)
        {
            // Names are built from the stat, e.g. SpeedBar, SpeedBarFill, SpeedBarMarker,
            // SpeedBarValue; only the fill is a filled image.
            parent = (RectTransform)Kit.panel(stat + "Bar", specs.transform).transform;
            parent.sizeDelta = new Vector2(200f, 20f);
            fill = Kit.image(stat + "BarFill", parent, true);
            marker = Kit.image(stat + "BarMarker", parent);
            value = Kit.text(stat + "BarValue", parent);
        }

        // The sub-panels start hidden: a button shows one of them at a time.
        private static T subPanel<T>(string name, Transform canvas) where T : BasePanel
        {
            // The component is added before the object is hidden, so the returned panel is
            // inactive.
            T panel = Kit.panel(name, canvas).AddComponent<T>();
            panel.gameObject.SetActive(false);
            return panel;
        }

        private static void openPanel(List<BasePanel> panels, int index)
        {
            // Only the panel at index is shown; an index outside the list hides them all.
            for (int i = 0; i < panels.Count; i++)
            {
                panels[i].gameObject.SetActive(i == index);
            }
        }
    }
}
