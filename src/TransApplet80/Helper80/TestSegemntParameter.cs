using System;namespace Peldador.TransApplet80.Helper80
{
	/// <summary>
	/// Holds a segment rectangle and its image size; setSegmentData stores them and clamps the
	/// rectangle to lie inside the image.
	/// </summary>
	class TestSegemntParameter
	{private int x;private int y;
		private int w;private int h;
		private int imageW;private int imageH;
		public TestSegemntParameter()
		{
		}
		public TestSegemntParameter(int x1, int y1, int w1, int h1, int imageW1, int imageH1)
		{
			setSegmentData(x1, y1, w1, h1, imageW1, imageH1);
		}
		public bool setSegmentData(int x1, int y1, int w1, int h1, int imageW1, int imageH1)
		{
			x = x1;y = y1;
			w = w1;h = h1;
			imageW = imageW1;imageH = imageH1;return process();
		}
		public bool process()
		{
			// Example with imageW 100: x -5 becomes 0, w 200 becomes 99; x 95 with w 10 gives x+w
			// 105, so w becomes 4. The result is always true.
			if (x == 0 && y == 0 && w == 0 && h == 0) return true;
			if (x < 0) x = 0;
			if (y < 0) y = 0;
			if (x >= imageW - 1) x = imageW - 2;
			if (w > imageW) w = imageW - 1 - x;
			if (w <= 0) w = imageW - 1 - x;
			if (y >= imageH - 1) y = imageH - 2;
			if (h > imageH) h = imageH - 1 - y;
			if (h <= 0) h = imageH - 1 - y;
			if (x + w > imageW - 1) w = imageW - 1 - x;
			if (y + h > imageH - 1) h = imageH - 1 - y;
			return true;
		}
		
		public int getImageH()
		{return imageH;}
		public int getImageW()
		{return imageW;}
		public int getH()
		{return h;}
		public int getW()
		{return w;}
		public int getY()
		{return y;}
		public int getX()
		{return x;}

    }
}
