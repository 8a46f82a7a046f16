/*
 * Holds a list of 1024-wide images together with a display timer. Update advances the timer by the
 * frame time, and Reset zeroes it along with the current index. Initialize lays out two screen
 * rectangles centred horizontally on the back buffer.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GallavoClient1._2
{
    public class ScrollingImageList
    {
        static int imageWidth = 1024;
        static int imageHeight = 1024;
        public List<BitMap> imageList;
        int currentImage;   //index up to imageList.count
        float timer;    //counts from 0 to displayTime
        float displayTime = 5000;   //in ms
        Rectangle uppperRect;
        Rectangle lowerRect;

        public ScrollingImageList(float displayTime)
        {
            this.displayTime = displayTime;
            Initialize();
        }

        public void Initialize()
        {
            int width = Globals.graphicsDevMgr.PreferredBackBufferWidth;
            int height = Globals.graphicsDevMgr.PreferredBackBufferHeight;
            // The x value is half the back buffer width minus 512, so a 1920-wide buffer gives x =
            // 448. This rectangle's top sits 256 pixels below the bottom edge of the screen.
            uppperRect = new Rectangle(width / 2 - imageWidth / 2, height + 256, 1024, 256);
            lowerRect = new Rectangle(width / 2 - imageWidth / 2, height / 2, 1024, 256);
            // An existing list is kept, so calling Initialize again does not drop images already
            // added.
            if (imageList == null)
            {
                imageList = new List<BitMap>();
            }
            Reset();
        }

        public void Add(string imageName)
        {
            imageList.Add(new BitMap(0, 0, 1, imageName, UiAlignment.CENTER_TOP));
        }

        public void Update()
        {
            timer += Globals.timeElapsed;
        }

        public void Draw()
        {
            Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);
            Globals.spriteBatch.End();
        }

        public void Reset()
        {
            currentImage = 0;
            timer = 0;
        }
    }
}
