/*
 * Stores a drawable item's rectangle, colour, text anchor, scale, rotation, resource reference and
 * current page. Clone builds a new instance from these fields, and the two animate methods set
 * Page from a frame count scaled by Speed.
 */
using UnityEngine;

namespace AlleLix
{
    public class zObject
    {
        public bool visible;
        public int GetEvent;
        public zAttrib attrib;

        public int index;
        public int Page;
        public int Tag;
        public float Speed;
        public Color color;
        public Rect rect;
        private int _index;
        public Vector2 Scale;
        public TextAnchor TxtAnchor;
        public Vector2 RotOffect;
        public float RotAngle;
        public zResource Resource;
        public string Name;

        private string _FileName;
        public string SubDir;

        /// <summary>
        /// These accessors write straight into the rect field, which works because rect is a field
        /// and not a property.
        /// </summary>
        public float x { get { return rect.x; } set { rect.x = value; } }
        public float y { get { return rect.y; } set { rect.y = value; } }
        public float width { get { return rect.width; } set { rect.width = value; } }
        public float height { get { return rect.height; } set { rect.height = value; } }

        public string FileName
        {
            get { return _FileName; }
            set {
                // The "#n" and "#t" markers become a newline and a tab. A null value throws here.
                _FileName = value.Replace("#n", "\n");
                _FileName = _FileName.Replace("#t", "\t");
            }
        }

        public zObject()
        {
            // Goes through the setter, so FileName starts empty rather than null.
            FileName = "";
            SubDir = "";
            TxtAnchor = TextAnchor.MiddleCenter;
            color = Color.white;
        }

        public zObject Clone()
        {
            return new zObject
            {
                visible = visible,
                Name = Name,                
                GetEvent = GetEvent,
                index = index,
                attrib = attrib,                
                color = color,
                Page = Page,
                x = x,
                Tag = Tag,
                y = y,
                width = width,
                height = height,
                Speed = Speed,
                TxtAnchor = TxtAnchor,
                Scale = Scale,
                RotOffect = RotOffect,
                RotAngle = RotAngle,
                Resource = Resource,
                FileName = FileName,
                SubDir = SubDir,
                rect = new Rect(rect.x, rect.y, rect.width, rect.height)
            };
        }

        // 애니메이션 프레임 계산
        public int Animate(double FrameCnt)
        {
            // The page loops over every resource page, e.g. FrameCnt 25 and Speed 0.5 give 12, and
            // 12 % 5 pages gives Page 2. A PageCount of zero throws.
            return Page = (int)(FrameCnt * Speed) % Resource.PageCount;
        }

        public int AnimateLength(int Start, int End, double FrameCnt)
        {
            // The page loops over Start..End inclusive, e.g. Start 3, End 6, FrameCnt 10, Speed
            // 0.5 give 3 + 5 % 4 = 4.
            return Page = Start + (int)(FrameCnt * Speed) % (End + 1 - Start);
        }
    }
}
