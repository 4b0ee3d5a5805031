/*
 * Saves numbered PNG screenshots into a folder under the project's data path when Return is
 * pressed, with at least counterMax seconds between captures.
 */
using UnityEngine;
using System.IO;

namespace Assets.Source.Utilities {
    public class AssetRenderer : MonoBehaviour {

        [ShowOnly]
        public string info = "Push ENTER once to make the screen shot";

        [Range(0, 10)]
        public int resolution = 1;

        public string screenshotName = "WheelSprite";
        public string screenshotPath = "Resources/Screenshots";

        int i;

        /// <summary>
        /// Starts at zero, so the first press is accepted at once; each capture resets it to
        /// counterMax, 5 seconds.
        /// </summary>
        float counter;

        float counterMax = 5.0f;

        public bool isAllowed;

        void Update() {
            counter -= Time.deltaTime;
            if(counter <= 0) {
                isAllowed = true;
            } else {
                isAllowed = false;
            }


            if(isAllowed && Input.GetKeyDown(KeyCode.Return)) {
                makeScreenshot();
                counter = counterMax;
            }
        }

        public void makeScreenshot() {
            string _folder = Application.dataPath;
            string _path = _folder + "/" + screenshotPath;
            if(!Directory.Exists(_path)) Directory.CreateDirectory(_path);
            // The index i starts at 0 and rises with each capture, giving names such as
            // WheelSprite0.png and then WheelSprite1.png.
            string _file = string.Format("{0}/{1}{2}.png", _path, screenshotName, i);
            Application.CaptureScreenshot(_file, resolution);
            i++;
        }
    }
}
