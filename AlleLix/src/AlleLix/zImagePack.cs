/*
 * Names a list of integers and a list of textures, both starting empty; nothing here keeps their
 * lengths in step.
 */
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable

namespace AlleLix
{
    public class zImagePack
    {
        public string Name;
        public List<int> indexes;
        public List<Texture2D> ImageDatas;
        public zImagePack()
        {
            indexes = new List<int>();
            ImageDatas = new List<Texture2D>();
        }
    }
}
