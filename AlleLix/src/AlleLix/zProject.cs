/*
 * Holds a named object list with a position and a visibility flag, and can present that list as a
 * tile.
 */
using System.Collections.Generic;
namespace AlleLix
{
    public class zProject
    {
        public bool visible;
        public string Name;
        public List<zObject> Objlst;
        public float x, y;
        public zProject(bool AllowMem = true)
        {
            x = 0.0f;
            y = 0.0f;
            if (AllowMem)
                Objlst = new List<zObject>();
        }
        public zTile MakeTile()
        {
            // The tile shares this project's list rather than copying it, so changes through
            // either show in both; its rectangle keeps the zTile defaults of 0,0 and 3 by 3.
            return new zTile(false)
            {
                Objlst = Objlst,
                Name = Name
            };
        }
    }

}
