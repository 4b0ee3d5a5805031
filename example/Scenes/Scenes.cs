/*
 * Registers six scene builders with Engine under string keys: three loading scenes that share
 * loadingScene and differ only in target and first-scene flag, plus menu, garage and race. Each
 * loading builder makes a canvas panel and puts under it a Loading component aimed at its target,
 * an Indicator wired to an anchored image inside a loading panel, and a third indicator component
 * with its own image.
 */
using Assets.Source.Loading;
using Assets.Source.UI.Loading.Base;
using Assets.Source.UI.Screens;
using Source.UI.Loading.Components;
using UnityEngine;
using UnityEngine.UI;

namespace TrafficRacer.Example
{
    /// <summary>
    /// The scenes by the names the code loads them, each built as its scene file would place it.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Key of the loading scene built with isFirst true; the other keys are written as literals
        /// in register.
        /// </summary>
        public const string LOADING_MENU = "loadingMenu";

        /// <summary>
        /// Each lambda fixes a target and flag, so the three loading keys reuse one builder.
        /// </summary>
        public static void register()
        {
            Engine.registerScene(LOADING_MENU, () => loadingScene(BaseLoadingScreen.LOADING_TARGET.MENU_SCENE, true));
            Engine.registerScene("loadingGarage", () => loadingScene(BaseLoadingScreen.LOADING_TARGET.GARAGE_SCENE, false));
            Engine.registerScene("loadingRace", () => loadingScene(BaseLoadingScreen.LOADING_TARGET.RACE_SCENE, false));
            Engine.registerScene("menu", menu);
            Engine.registerScene("garage", garage);
            Engine.registerScene("race", race);
        }

        // loadingMenu, loadingGarage, loadingRace: the loading screen of their target; the first
        // one also shows the logo and holds the objects kept alive across scenes.
        private static void loadingScene(BaseLoadingScreen.LOADING_TARGET target, bool isFirst)
        {
            // keptAlive runs before the canvas is made, so the persistent objects exist before the
            // rest of the scene is built.
            if (isFirst)
            {
                keptAlive();
            }

            Transform canvas = Kit.panel("LoadingCanvas").transform;
            Loading loading = Kit.add<Loading>("Loading", canvas);
            loading.loadingTarget = target;

            // The indicator image sits under IndicatorAnchor inside LoadingPanel, and Indicator
            // gets the image, the anchor and the panel.
            Transform loadingPanel = Kit.panel("LoadingPanel", canvas).transform;
            GameObject anchor = Kit.panel("IndicatorAnchor", loadingPanel);
            Indicator indicator = Kit.add<Indicator>("Indicator", canvas);
            indicator.loadingIndicator = Kit.image("LoadingIndicator", anchor.transform, true);
            indicator.anchorIndicator = anchor;
            indicator.loadingPanel = loadingPanel;

            FacebookLoadingIndicator facebookIndicator = Kit.add<FacebookLoadingIndicator>("FacebookLoadingIndicator", canvas);
            // This image is a child of the component's own object, not of the canvas.
            facebookIndicator.indicator = Kit.image("FacebookIndicator", facebookIndicator.transform).transform;

            if (isFirst)
            {
                // The logo component goes onto an image object under the canvas; its two sprites,
                // black background and transition speed are set right after.
                LogoScreen logo = Kit.image("LogoScreen", canvas).gameObject.AddComponent<LogoScreen>();
                logo.Images = new Sprite[] { Kit.sprite("LogoA"), Kit.sprite("LogoB") };
                logo.BlackBackground = Kit.image("BlackBackground", canvas);
                logo.BlackBackground.color = Color.black;
                logo.transitionSpeed = 1f;
            }
        }
    }
}
