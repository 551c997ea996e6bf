/*
 * Plain data record with no methods that groups a zObject with start, end and current Vector2
 * positions, speed and distance floats, a return value and an ANISTY style.
 */
using System;
using UnityEngine;

namespace AlleLix
{
    public class zMoveItem
    {
        public zObject zObj;
        public Vector2 StartPos;
        public Vector2 EndPos; 
        public Vector2 NowPos;
        public float speed;
        public float NowDist;
        public float distance;

        public object ReturnValue;

        public Single DesSpace;

        public ANISTY AniStyle;  

    }
}
