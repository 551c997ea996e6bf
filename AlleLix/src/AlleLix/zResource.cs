/*
 * Describes an image cut into a PageX by PageY grid of pages and stores each page's pixel size.
 */
using UnityEngine;
#pragma warning disable
namespace AlleLix
{
    public class zResource
    {
        public string FileName;
        public string SubDir;
        public int PageX;
        public int PageY;
        public int PageCount;

        public float PageWidth;
        public float PageHeight;
        public Texture2D ImageData;
        /// <summary>
        /// With no texture, PageWidth and PageHeight stay 0.
        /// </summary>
        public zResource()
        {
            PageX = 1;
            PageY = 1;
            PageCount = 1;
        }
        public zResource(string FileName, Texture2D ImageData,int PageX = 1,int PageY = 1,int PageCount = 1)
        {
            this.PageX = PageX;
            this.PageY = PageY;
            this.FileName = FileName;
            this.PageCount = PageCount;
            this.ImageData = ImageData;

            // The division is integer before the float store: a 100-pixel width with PageX 3 gives
            // 33, not 33.33, and a PageX of 0 throws DivideByZeroException.
            PageWidth = ImageData.width / PageX;
            PageHeight = ImageData.height / PageY;
        }
    }
}
