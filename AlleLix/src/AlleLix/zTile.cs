/*
 * Marks a rectangle by start position and size holding a named object list; Clone copies the
 * rectangle and fills a new list with each object's Clone result.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AlleLix
{
    public class zTile
    {
        public string Name;
        public int StartPosX, StartPosY, Width, Height;
        public List<zObject> Objlst;
        public zTile(bool AllowMem = true)
        {
            StartPosY = StartPosX = 0;
            Height = Width = 3;

            // With AllowMem false Objlst stays null, which lets zProject.MakeTile assign its own
            // list instead.
            if(AllowMem)
                Objlst = new List<zObject>();
        }
        public zTile Clone(string TileName = null)
        {
            zTile ret = new zTile(true);
            // Only a null TileName keeps the old name; any other value, even an empty string,
            // replaces it.
            if (TileName == null) ret.Name = Name;
            else ret.Name = TileName;

            ret.StartPosX = StartPosX;
            ret.StartPosY = StartPosY;
            ret.Width = Width;
            ret.Height = Height;
            foreach (zObject oj in Objlst)
                ret.Objlst.Add(oj.Clone());
            return ret;
        }
    }
}
