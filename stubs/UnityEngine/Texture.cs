// Part of the stand-in for the Unity engine: Texture and Texture2D with real pixels (PNG through BigGustave).
using System;
using BigGustave;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5 }

    public class Texture : Object
    {
        internal int w, h;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    // Pixels are stored row by row from the bottom row up, as in Unity.
    public class Texture2D : Texture
    {
        Color32[] px;

        public Texture2D(int width, int height) { w = width; h = height; px = new Color32[w * h]; }
        /// <summary>
        /// format and mipmap are ignored here: pixels are always Color32 and no mipmaps exist.
        /// Unity builds the texture in the given format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        int Index(int x, int y) { x %= w; y %= h; return (y < 0 ? y + h : y) * w + (x < 0 ? x + w : x); }
        void CheckBlock(int x, int y, int bw, int bh)
        {
            if (x < 0 || y < 0 || bw < 0 || bh < 0 || x + bw > w || y + bh > h) throw new ArgumentException("Texture rectangle is out of bounds");
        }

        public Color GetPixel(int x, int y) { return px[Index(x, y)]; }
        public void SetPixel(int x, int y, Color c) { px[Index(x, y)] = c; }
        public Color[] GetPixels() { return GetPixels(0, 0, w, h); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = px[(y + j) * w + x + i];
            return r;
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) px[(y + j) * w + x + i] = colors[j * blockWidth + i];
        }
        public Color32[] GetPixels32() { return (Color32[])px.Clone(); }
        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != px.Length) throw new ArgumentException("Array size must be width*height");
            Array.Copy(colors, px, px.Length);
        }
        /// <summary>
        /// Does nothing here. In Unity, Apply uploads pixel changes to the GPU, while in this stub
        /// GetPixel already sees every SetPixel write.
        /// </summary>
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            Png png;
            try { png = Png.Open(data, (IChunkVisitor)null); } catch (Exception) { return false; }
            w = png.Width; h = png.Height; px = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Pixel p = png.GetPixel(x, h - 1 - y);
                    px[y * w + x] = new Color32(p.R, p.G, p.B, p.A);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder b = PngBuilder.Create(w, h, true);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color32 c = px[y * w + x];
                    b.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, h - 1 - y);
                }
            return b.Save(null);
        }
    }
}
