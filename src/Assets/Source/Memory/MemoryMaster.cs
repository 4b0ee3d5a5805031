/*
 * Shows a smoothed frames-per-second reading in fpsText: green above 30, yellow above 25 up to 30,
 * red at 25 or below. When collectGarbageOnFPSDrop is set, it forces a garbage collection every
 * 40th frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Utilities;

namespace Assets.Source.Memory
{
    public class MemoryMaster : CustomMono
    {
        public bool collectGarbageOnFPSDrop;
        public Text fpsText;
        float deltaTime;
        float fps;

        public void Awake()
        {
            initializeCustomMono();
        }

        public void Update()
        {

            if (collectGarbageOnFPSDrop == true)
            {
                if (Time.frameCount % 40 == 0)
                {
                    System.GC.Collect();
                }
            }

            fpsCounter();

            if (fpsText.text != fps.ToString())
            {
                fpsText.text = fps.ToString();
            }

            if (fps>30 && fpsText.color != Color.green)
            {
                fpsText.color = Color.green;
            }

            if (fps<=30 && fps>25)
            {
                if (fpsText.color != Color.yellow)
                {
                    fpsText.color = Color.yellow;
                }
            }else
            if (fps<=25 && fpsText.color != Color.red)
            {
                fpsText.color = Color.red;
            }
        }

        void fpsCounter()
        {
            // Moving average of frame time with weight 0.1. deltaTime starts at 0, so with 0.02 s
            // frames the first reading is 1/0.002 = 500 fps, and it settles toward 50.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            fps = (float)System.Math.Round(1.0f / deltaTime,1);
        }
    }
}
