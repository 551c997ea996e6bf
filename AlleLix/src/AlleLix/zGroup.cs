/*
 * Holds a named list of objects with a width and height, and Clone builds a copy whose new list
 * holds each object's own Clone result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AlleLix
{
    public class zGroup
    {
        public string Name;
        public List<zObject> Objlst;
        public int Width, Height;
        /// <summary>
        /// Passing false leaves Objlst null, so Clone throws until a list is assigned.
        /// </summary>
        public zGroup(bool AllowMem = true)
        {
            if(AllowMem)
            Objlst = new List<zObject>();
        }

        public zGroup Clone(string GroupName = null)
        {
            zGroup ret = new zGroup(true);
            if (GroupName == null) ret.Name = Name;
            else ret.Name = GroupName;

            ret.Width = Width;
            ret.Height = Height;

            foreach (zObject oj in Objlst)
                ret.Objlst.Add(oj.Clone());
            return ret;
        }
    }
}
