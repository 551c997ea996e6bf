/*
 * Keeps a 2D UI layout in index-linked lists of textures, projects, groups, tiles, image packs,
 * strings and fonts. It loads the layout from Resources text assets, saves it as XML and draws it
 * with Unity's immediate-mode GUI. LoadXML fills the lists and links image and button objects to
 * their textures, and SaveXML writes the element layout that LoadXML reads. DrawAllObject runs
 * from OnGUI, sets GUI.matrix from MovePos and ScreenScale, stores it in Matrix and draws visible
 * projects in list order. GetObjectFromPosition inverts that Matrix to map a click into layout
 * space and tests objects last-drawn first.
 */
using UnityEngine;

using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Globalization;

using System.Text;
using System.Collections;
using System.Collections.Generic;


namespace AlleLix
{
    /// <summary>
    /// Most links from an object to other data are integer positions in these lists, not
    /// references. Removing or moving an entry therefore changes what every higher position means,
    /// and the delete methods below renumber the lists they check.
    /// </summary>
    public class zInterFaceCtrl
    {
        /// <summary>
        /// Set true by the hit test when it lands on an aEdit or aMemo object, and false when it
        /// lands on any other kind; a miss leaves it unchanged. DrawObject writes typed text back
        /// into FileName only while it is true.
        /// </summary>
        public bool isEditMode = false;

        /// <summary>
        /// Set only when a hit lands on an aGroup object: the position, in that group's object
        /// list, of the item under the pointer. It is 0 both when item 0 was hit and when nothing
        /// inside the group was.
        /// </summary>
        public int LastGroupObj = 0;
        /// <summary>
        /// When true, the constructor derives ScreenScale from the real screen size against
        /// ScreenSize; when false, the layout starts at one layout unit per pixel.
        /// </summary>
        public bool UseScale;
        /// <summary>
        /// Transform last applied by DrawAllObject. The press and release check inverts it to turn
        /// the mouse position into layout coordinates, and DrawObject uses it to save and restore
        /// GUI.matrix around a rotated object.
        /// </summary>
        public Matrix4x4 Matrix;
        /// <summary>
        /// Folder part of the last file name given to LoadXML or LoadXMLForText, for example "UI"
        /// for "UI/Main".
        /// </summary>
        public string RootDir;
        /// <summary>
        /// Texture entries. aImage and aButton objects name one by its position, and image packs
        /// list positions here, so an entry cannot be removed without renumbering those users;
        /// Resource_Delele does that.
        /// </summary>
        public List<zResource> ResLst;
        /// <summary>
        /// Tiles, each an object list with a start position and size; they are saved and loaded,
        /// but DrawAllObject draws only PrjLst.
        /// </summary>
        public List<zTile> TileLst;
        /// <summary>
        /// Screens that DrawAllObject draws in list order, so a later project covers an earlier one
        /// and also wins the hit test.
        /// </summary>
        public List<zProject> PrjLst;
        public List<zImagePack> PackLst;
        /// <summary>
        /// Object lists drawn through aGroup objects, whose index names an entry here, at the group
        /// object's position.
        /// </summary>
        public List<zGroup> GroupLst;
        /// <summary>
        /// Strings with a font position, size and alignment, filled by LoadXMLForText.
        /// </summary>
        public List<zText> TextLst;
        /// <summary>
        /// Font names; zText.FontIdx is a position in this list, and Font_Delete renumbers it.
        /// </summary>
        public List<string> FontLst;

        /// <summary>
        /// Project and object positions of the last successful hit; a miss leaves both unchanged.
        /// </summary>
        public int LastProj;
        public int LastObj;
        /// <summary>
        /// Called twice for each visible project during DrawAllObject: with true before its
        /// objects, and with false after the objects and the scroll content. The first argument is
        /// the project's position in PrjLst.
        /// </summary>
        public OnPrjDrawFinish onPrjDrawFinish;
        /// <summary>
        /// Created only when the constructor gets a scroll click handler; every use in this class
        /// checks it for null first.
        /// </summary>
        public zScrollCtrl ScrollCtr;
        
        /// <summary>
        /// While true, release checks in GetObjectFromPosition report no hit. Update sets it back
        /// to false on each new press of the left button.
        /// </summary>
        public bool isMouseUpScroll = false;
        /// <summary>
        /// Translation part of the GUI matrix, applied after scaling and so measured in screen
        /// pixels. ScreenZoom sets it and DrawAllObject applies it.
        /// </summary>
        public Vector2 MovePos = new Vector2(0, 0);
        /// <summary>
        /// Pointer position in layout coordinates, updated by DrawAllObject on each GUI pass and by
        /// the press and release check.
        /// </summary>
        public Vector2 LastMousePos = new Vector2(0, 0);
        /// <summary>
        /// Second finger's position in layout coordinates, set only while exactly two touches are
        /// down.
        /// </summary>
        public Vector2 LastTouchPos = new Vector2(0, 0);
        public Vector2 ScreenSize;
        /// <summary>
        /// Scale part of the GUI matrix; a layout point p lands on screen at MovePos + p ×
        /// ScreenScale.
        /// </summary>
        public Vector3 ScreenScale;
        /// <summary>
        /// Colour put back into GUI.color after each image or button has been drawn with its own
        /// tint.
        /// </summary>
        public Color GuiColor = new Color(1, 1, 1, 1);

        /// <summary>
        /// Texture positions whose aImage objects the hit test skips, so a click on such a picture
        /// reaches the object behind it. Buttons that use the same texture can still be hit.
        /// </summary>
        public List<int> NonClickResIndex = new List<int>();

        /// <summary>
        /// ScreenSize is the layout's design size. With UseScale true, a 1280×720 layout on a
        /// 1920×1080 screen gets ScreenScale (1.5, 1.5). The scale is read from Screen only here,
        /// so a later resolution change takes effect only once ScreenScale is set again, for
        /// example by ScreenZoom.
        /// </summary>
        public zInterFaceCtrl(UnityEngine.Vector2 ScreenSize, OnPrjDrawFinish onPrjDrawFinish, OnScrollClick onScrollButtonClick, bool UseScale = true )
        {
            isMouseUpScroll = false;
            this.UseScale = UseScale;
            Matrix = Matrix4x4.identity;
            this.onPrjDrawFinish = onPrjDrawFinish;
            this.ScreenSize = ScreenSize;
            if (UseScale)
                ScreenScale = new Vector3(Screen.width / ScreenSize.x, Screen.height / ScreenSize.y, 1);
            else
                ScreenScale = new Vector3(1,1,1);

            if (onScrollButtonClick != null)
                ScrollCtr = new zScrollCtrl(this, onScrollButtonClick);

            // The lists are created once here; InitData and LoadXML empty and refill these same
            // list objects.
            ResLst = new List<zResource>();
            TileLst = new List<zTile>();
            PrjLst = new List<zProject>();
            PackLst = new List<zImagePack>();
            TextLst = new List<zText>();
            FontLst = new List<string>();
            GroupLst = new List<zGroup>();
        }


        /// <summary>
        /// Tests only the given tile's objects, from last to first so the top-most one wins, and
        /// counts both edges as inside. Unlike the project test, it skips only hidden objects and
        /// uses width and height with their sign. It compares posx and posy with object x and y
        /// directly, with no tile start position applied. Oidx is 0 when it returns false.
        /// </summary>
        public bool GetObjectFromPositionForTiles( int posx, int posy, int TIdx, out int Oidx)
        {
            Oidx = 0;
            for (int i = TileLst[TIdx].Objlst.Count - 1; i >= 0; i--)
            {
                if (TileLst[TIdx].Objlst[i].visible == true &&
                    TileLst[TIdx].Objlst[i].x <= posx && TileLst[TIdx].Objlst[i].x + TileLst[TIdx].Objlst[i].width >= posx &&
                    TileLst[TIdx].Objlst[i].y <= posy && TileLst[TIdx].Objlst[i].y + TileLst[TIdx].Objlst[i].height >= posy)
                {
                    Oidx = i;
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Hands out LastMousePos, which is already in layout coordinates, not raw screen pixels.
        /// </summary>
        public void GetMouseUIPos(ref float x, ref float y)
        {
            x = LastMousePos.x;
            y = LastMousePos.y;
        }


        /// <summary>
        /// Chooses MovePos so the layout point at Offset stays put while everything scales around
        /// it. A point p lands at MovePos + p × scale, and MovePos = Offset − Offset × scale maps
        /// Offset to itself. For Offset (100, 50) and zoom 2, MovePos is (−100, −50), and (100, 50)
        /// still lands on (100, 50). The change shows from the next DrawAllObject that applies its
        /// matrix.
        /// </summary>
        public void ScreenZoom(Vector2 Offset, Vector3 ZoomScale)
        {
            ScreenScale = ZoomScale;
            MovePos = new Vector2(Offset.x - Offset.x * ZoomScale.x, Offset.y - Offset.y * ZoomScale.y);
        }



        /// <summary>
        /// Click entry point. With IsDownCheck it answers only in the frame the left button goes
        /// down; otherwise only in the frame it is released while isMouseUpScroll is false. It then
        /// maps the mouse into layout coordinates, truncates them and runs the project hit test,
        /// which fills LastProj, LastObj and LastGroupObj. With AllCheck false, only objects whose
        /// attrib equals At can be hit.
        /// </summary>
        public bool GetObjectFromPosition(out int pj, out int oj, bool IsDownCheck = true, bool AllCheck = true, zAttrib At=zAttrib.aButton)
        {
            pj = 0;
            oj = 0;


            if (IsDownCheck ) 
            { if (Input.GetMouseButtonDown(0) == false) return false; }
            else
            {
                if (isMouseUpScroll) return false;
                if (Input.GetMouseButtonUp(0) == false) return false;
            }

            // Input.mousePosition counts y up from the bottom while GUI coordinates count down
            // from the top, hence Screen.height − y before the inverse matrix is applied.
            float x = Input.mousePosition.x;
            float y = Input.mousePosition.y;

            // The raw mouse values are mapped into layout coordinates through the matrix that
            // DrawAllObject set, so the press frame sees where this press is, not the last one.
            LastMousePos = Matrix.inverse.MultiplyPoint3x4(new Vector3(x, Screen.height - y, 0));
            // x and y are overwritten with the mapped position; the raw values are not used after
            // this.
            GetMouseUIPos(ref x, ref y);

            // The casts truncate, so a mapped x of 10.9 is tested as 10.
            return GetObjectFromPosition((int)x, (int)y, out pj, out oj, AllCheck, At);
        }

        /// <summary>
        /// Walks PrjLst from last to first, skipping hidden projects, and stops at the first
        /// project whose object list reports a hit. Later projects are drawn on top, so this
        /// matches what is on screen. Both outputs are 0 when nothing is hit.
        /// </summary>
        public bool GetObjectFromPosition(int posx, int posy, out int PIdx, out int Oidx, bool AllCheck = true, zAttrib At=zAttrib.aButton)
        {
            PIdx = 0;
            Oidx = 0;

            for (int pj = PrjLst.Count - 1; pj >= 0; pj--)
            {
                if (PrjLst[pj].visible == false) continue;

                if (GetObjectFromPosition(PrjLst[pj].Objlst, posx, posy, out Oidx,AllCheck, At ))
                {
                    PIdx = pj;
                    LastProj = pj;
                    LastObj = Oidx;

                    // A hit on an aGroup object is searched again inside that group, with the
                    // position made relative to the group object. A click at (150, 80) on a group
                    // object at (100, 50) tests the group's objects at (50, 30). The inner result
                    // is only stored and does not affect the return value.
                    if (PrjLst[pj].Objlst[Oidx].attrib == zAttrib.aGroup)
                    {
                        int oj;

                        GetObjectFromPosition(GroupLst[PrjLst[pj].Objlst[Oidx].index].Objlst, posx - (int)PrjLst[pj].Objlst[Oidx].x, posy - (int)PrjLst[pj].Objlst[Oidx].y,out  oj,AllCheck, At);
                        LastGroupObj = oj;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans from the end of the list so the last-drawn object wins. It passes over hidden
        /// objects, aText labels and aImage objects whose texture is in NonClickResIndex. When
        /// AllCheck is false, it also passes over objects of any attrib other than At.
        /// </summary>
        public bool GetObjectFromPosition(List<zObject> Objlst, int posx, int posy, out int Oidx, bool AllCheck = true, zAttrib At=zAttrib.aButton)
        {
            Oidx = 0;
            for (int i = Objlst.Count - 1; i >= 0; i--)
            {
                if (Objlst[i].visible != true) continue;
                if (Objlst[i].attrib == zAttrib.aText) continue;
                if (Objlst[i].attrib == zAttrib.aImage && NonClickResIndex.IndexOf(Objlst[i].index) != -1) continue;  //클릭되지 않는 그림
                if (AllCheck == false && Objlst[i].attrib != At) continue;

                // Absolute width and height keep a negative-size object clickable over x to x +
                // |width|. DrawObject moves such an image's rect start by the same amount, so the
                // drawn and clickable areas line up. Both edges count as inside.
                if (Objlst[i].x <= posx && Objlst[i].x + Math.Abs(Objlst[i].width) >= posx && Objlst[i].y <= posy && Objlst[i].y + Math.Abs(Objlst[i].height) >= posy)
                {
                    Oidx = i;


                    // The focus name is Name followed by the text of x, the same string DrawObject
                    // passes to GUI.SetNextControlName for that field, so the box under the click
                    // takes keyboard focus.
                    if (Objlst[i].attrib == zAttrib.aEdit || Objlst[i].attrib == zAttrib.aMemo)
                    {
                        isEditMode = true;
                        GUI.FocusControl(Objlst[i].Name + Objlst[i].x.ToString());
                    }
                    else
                        isEditMode = false;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads FileName + "_txt" from Resources and appends its fonts to FontLst and its strings
        /// to TextLst without clearing either list first; InitData, which LoadXML calls, clears
        /// both. With XmlResolver null, the parser fetches no external entities or DTDs. Each loop
        /// stops at the first child that is not an element, such as an XML comment.
        /// </summary>
        public void LoadXMLForText(string FileName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            TextAsset data = Resources.Load(FileName + "_txt", typeof(TextAsset)) as TextAsset;
            xDoc.LoadXml(data.text);

            // GetDirectoryName keeps the folder part, for example "UI" for "UI/Strings".
            RootDir = System.IO.Path.GetDirectoryName(FileName);

            //폰트 읽기 ---------------------------

            XmlNode nFList = xDoc.SelectSingleNode("StringCtrl/FontList");
            XmlNode node = nFList.FirstChild;
            while (node != null && node.NodeType == XmlNodeType.Element)
            {
                FontLst.Add(node.Attributes.GetNamedItem("FontName").Value);
                node = node.NextSibling;
            }

            //문자열 읽기 ---------------------------

            XmlNode nTList = xDoc.SelectSingleNode("StringCtrl/TextList");
            node = nTList.FirstChild;
            while (node != null && node.NodeType == XmlNodeType.Element)
            {
                //attrib
                TextAnchor align = TextAnchor.MiddleCenter;
                // "Near" maps to left, "Far" to right, and any other value keeps the centred
                // default.
                string value = node.Attributes.GetNamedItem("Align").Value;
                if (value != null)
                {
                    switch (value)
                    {
                        case "Near": { align = TextAnchor.MiddleLeft; } break;
                        case "Far": { align = TextAnchor.MiddleRight; } break;
                    }
                }

                // A missing attribute or a non-numeric FontIdx or Size throws and ends the load
                // partway, leaving the entries read so far in the lists.
                TextLst.Add(new zText(
                    int.Parse(node.Attributes.GetNamedItem("FontIdx").Value),
                    node.Attributes.GetNamedItem("Text").Value,
                    int.Parse(node.Attributes.GetNamedItem("Size").Value),
                    align
                    ));

                node = node.NextSibling;
            }
        }


        /// <summary>
        /// Writes FontLst and TextLst into a StringCtrl document whose FontList element carries the
        /// Language attribute. FileName here is a file-system path, unlike the Resources name that
        /// LoadXMLForText reads.
        /// </summary>
        public void SaveXMLForText(string Language, string FileName)
        {
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();

            xDoc.PreserveWhitespace = true;


            XmlElement root = xDoc.CreateElement("StringCtrl");

            XmlElement nFontList = xDoc.CreateElement("FontList");
            {
                nFontList.SetAttribute("Language", Language);

                foreach (string fontName in FontLst)
                {
                    XmlElement nFont = xDoc.CreateElement("Font");
                    {
                        nFont.SetAttribute("FontName", fontName);
                    }
                    nFontList.AppendChild(nFont);
                }
            }
            root.AppendChild(nFontList);

            XmlElement nTextList = xDoc.CreateElement("TextList");
            foreach (zText text in TextLst)
            {
                XmlElement nText = xDoc.CreateElement("Text");
                {
                    nText.SetAttribute("FontIdx", text.FontIdx.ToString());
                    nText.SetAttribute("Size", text.Size.ToString());
                    nText.SetAttribute("Align", text.Align.ToString());
                    nText.SetAttribute("Text", text.Text);
                }
                nTextList.AppendChild(nText);
            }
            root.AppendChild(nTextList);

            xDoc.AppendChild(root);

            // Four-space indentation, the platform's line ending and UTF-8 without a byte-order
            // mark; SaveXML uses the same settings.
            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Indent = true;
            settings.IndentChars = "    ";
            settings.NewLineChars = System.Environment.NewLine;
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.Encoding = new System.Text.UTF8Encoding(false);


            // XmlWriter.Create replaces any existing file at FileName.
            XmlWriter writer = XmlWriter.Create(FileName, settings);

            xDoc.Save(writer);
            writer.Close();
        }

        /// <summary>
        /// Writes the whole layout as a GameUI document with ResourceList, ImagePackList,
        /// ProjectList, GroupList and TileList, using the element and attribute names LoadXML looks
        /// up. LoadXML does not read the Count or ObjCount attributes; it walks the child elements
        /// instead. The RootDir parameter, not the field of that name, goes into the ResourceList
        /// element.
        /// </summary>
        public void SaveXML(string RootDir, string FileName)
        {
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();

            xDoc.PreserveWhitespace = true;

            XmlElement root = xDoc.CreateElement("GameUI");

            XmlElement nResList = xDoc.CreateElement("ResourceList");
            {
                nResList.SetAttribute("RootDir", RootDir);

                foreach (AlleLix.zResource res in ResLst)
                {
                    XmlElement nRes = xDoc.CreateElement("Image");
                    {
                        nRes.SetAttribute("SubDir", res.SubDir);
                        nRes.SetAttribute("FileName", res.FileName);
                        nRes.SetAttribute("PageCount", res.PageCount.ToString());
                        nRes.SetAttribute("PageX", res.PageX.ToString());
                        nRes.SetAttribute("PageY", res.PageY.ToString());
                        // Floats are written with the invariant culture so the decimal mark is a
                        // dot, which LoadXML's invariant float.Parse expects whatever the
                        // machine's locale.
                        nRes.SetAttribute("PageWidth", res.PageWidth.ToString(CultureInfo.InvariantCulture));
                        nRes.SetAttribute("PageHeight", res.PageHeight.ToString(CultureInfo.InvariantCulture));
                    }
                    nResList.AppendChild(nRes);
                }
            }
            root.AppendChild(nResList);


            XmlElement nPackList = xDoc.CreateElement("ImagePackList");
            {
                nPackList.SetAttribute("Count", PackLst.Count().ToString());

                foreach (zImagePack pack in PackLst)
                {
                    XmlElement nPack = xDoc.CreateElement("Pack");
                    {
                        nPack.SetAttribute("Name", pack.Name);

                        for (int i = 0; i < pack.indexes.Count(); i++)
                        {
                            XmlElement nImgItem = xDoc.CreateElement("Items");
                            {
                                nImgItem.SetAttribute("index", pack.indexes[i].ToString());
                            }
                            nPack.AppendChild(nImgItem);
                        }
                    }
                    nPackList.AppendChild(nPack);
                }
            }
            root.AppendChild(nPackList);

            XmlElement nPrjList = xDoc.CreateElement("ProjectList");

            nPrjList.SetAttribute("Count", PrjLst.Count().ToString());

            foreach (zProject prj in PrjLst)
            {
                XmlElement nProjectItem = xDoc.CreateElement("Project");
                {
                    nProjectItem.SetAttribute("Name", prj.Name);
                    nProjectItem.SetAttribute("visible", prj.visible.ToString());        //표시할지 초기값
                    nProjectItem.SetAttribute("ObjCount", prj.Objlst.Count().ToString());
                }

                foreach (zObject obj in prj.Objlst)
                {
                    XmlElement nListObj = xDoc.CreateElement("Object");

                    nListObj.SetAttribute("Name", obj.Name);         //명칭
                    nListObj.SetAttribute("visible", obj.visible.ToString());
                    nListObj.SetAttribute("attrib", obj.attrib.ToString());       //속성
                    nListObj.SetAttribute("Page", obj.Page.ToString());       //캡쳐 Page
                    nListObj.SetAttribute("Speed", obj.Speed.ToString(CultureInfo.InvariantCulture));       //이미지 전환속도
                    nListObj.SetAttribute("x", obj.x.ToString(CultureInfo.InvariantCulture));       //위치
                    nListObj.SetAttribute("y", obj.y.ToString(CultureInfo.InvariantCulture));       //위치
                    nListObj.SetAttribute("width", obj.width.ToString(CultureInfo.InvariantCulture));
                    nListObj.SetAttribute("height", obj.height.ToString(CultureInfo.InvariantCulture));
                    nListObj.SetAttribute("FileName", obj.FileName);
                    nListObj.SetAttribute("SubDir", obj.SubDir);
                    // Colours are stored as 8-bit Color32 channels in a, r, g, b order, and
                    // LoadXML reads them back in that order and divides by 255. Opaque red is
                    // written as "255,255,0,0". Only 8 bits per channel survive a save.
                    nListObj.SetAttribute("color", ((Color32)obj.color).a + "," + ((Color32)obj.color).r + "," + ((Color32)obj.color).g + "," + ((Color32)obj.color).b);
                    nListObj.SetAttribute("index", obj.index.ToString());       //이미지 인덱스


                    nProjectItem.AppendChild(nListObj);
                }
                nPrjList.AppendChild(nProjectItem);
            }
            root.AppendChild(nPrjList);

            // Before writing, each group's size is recomputed as the farthest right and bottom
            // edge of its objects, starting from 0 and truncated to int. The groups in memory keep
            // these values. Objects at (10, 0) sized 50×20 and at (40, 30) sized 30×10 give Width
            // 70 and Height 40.
            foreach (zGroup gp in GroupLst)
            {
                gp.Height = gp.Width = 0;
                foreach (zObject obj in gp.Objlst)
                {
                    if (gp.Width < obj.x + obj.width) gp.Width = (int)(obj.x + obj.width);       //그룹 폭           
                    if (gp.Height < obj.y + obj.height) gp.Height = (int)(obj.y + obj.height);    //그룹 높이
                }
            }

            XmlElement nGroupList = xDoc.CreateElement("GroupList");

            nGroupList.SetAttribute("Count", GroupLst.Count().ToString());

            foreach (zGroup gp in GroupLst)
            {
                XmlElement nGroupItem = xDoc.CreateElement("GroupItem");
                {
                    nGroupItem.SetAttribute("Name", gp.Name);
                    nGroupItem.SetAttribute("Width", gp.Width.ToString());
                    nGroupItem.SetAttribute("Height", gp.Height.ToString());

                    nGroupItem.SetAttribute("ObjCount", gp.Objlst.Count().ToString());
                }
                foreach (zObject obj in gp.Objlst)
                {
                    XmlElement nListObj = xDoc.CreateElement("Object");
                    {
                        nListObj.SetAttribute("Name", obj.Name);         //명칭
                        nListObj.SetAttribute("visible", obj.visible.ToString());
                        nListObj.SetAttribute("attrib", obj.attrib.ToString());       //속성
                        nListObj.SetAttribute("Page", obj.Page.ToString());       //캡쳐 Page
                        nListObj.SetAttribute("Speed", obj.Speed.ToString(CultureInfo.InvariantCulture));       //이미지 전환속도
                        nListObj.SetAttribute("x", obj.x.ToString(CultureInfo.InvariantCulture));       //위치
                        nListObj.SetAttribute("y", obj.y.ToString(CultureInfo.InvariantCulture));       //위치
                        nListObj.SetAttribute("width", obj.width.ToString(CultureInfo.InvariantCulture));
                        nListObj.SetAttribute("height", obj.height.ToString(CultureInfo.InvariantCulture));
                        nListObj.SetAttribute("FileName", obj.FileName);
                        nListObj.SetAttribute("SubDir", obj.SubDir);
                        nListObj.SetAttribute("index", obj.index.ToString());       //이미지 인덱스
                        nListObj.SetAttribute("color", ((Color32)obj.color).a + "," + ((Color32)obj.color).r + "," + ((Color32)obj.color).g + "," + ((Color32)obj.color).b);
                    }
                    nGroupItem.AppendChild(nListObj);
                }
                nGroupList.AppendChild(nGroupItem);
            }
            root.AppendChild(nGroupList);



            // Tiles store their integer start position and size; their objects carry the same
            // attributes as project and group objects.
            XmlElement nTileList = xDoc.CreateElement("TileList");

            nTileList.SetAttribute("Count", TileLst.Count().ToString());

            foreach (zTile tile in TileLst)
            {
                XmlElement nTileItem = xDoc.CreateElement("TileItem");
                {
                    nTileItem.SetAttribute("Name", tile.Name);
                    nTileItem.SetAttribute("StartPosX", tile.StartPosX.ToString());
                    nTileItem.SetAttribute("StartPosY", tile.StartPosY.ToString());
                    nTileItem.SetAttribute("Width", tile.Width.ToString());
                    nTileItem.SetAttribute("Height", tile.Height.ToString());


                    nTileItem.SetAttribute("ObjCount", tile.Objlst.Count().ToString());
                }

                foreach (zObject obj in tile.Objlst)
                {
                    XmlElement nListObj = xDoc.CreateElement("Object");
                    {
                        nListObj.SetAttribute("Name", obj.Name);         //명칭
                        nListObj.SetAttribute("visible", obj.visible.ToString());
                        nListObj.SetAttribute("attrib", obj.attrib.ToString());       //속성
                        nListObj.SetAttribute("Page", obj.Page.ToString());       //캡쳐 Page
                        nListObj.SetAttribute("Speed", obj.Speed.ToString(CultureInfo.InvariantCulture));       //이미지 전환속도
                        nListObj.SetAttribute("x", obj.x.ToString(CultureInfo.InvariantCulture));       //위치
                        nListObj.SetAttribute("y", obj.y.ToString(CultureInfo.InvariantCulture));       //위치
                        nListObj.SetAttribute("width", obj.width.ToString(CultureInfo.InvariantCulture));
                        nListObj.SetAttribute("height", obj.height.ToString(CultureInfo.InvariantCulture));
                        nListObj.SetAttribute("FileName", obj.FileName);
                        nListObj.SetAttribute("SubDir", obj.SubDir);
                        nListObj.SetAttribute("index", obj.index.ToString());       //이미지 인덱스
                        nListObj.SetAttribute("color", ((Color32)obj.color).a + "," + ((Color32)obj.color).r + "," + ((Color32)obj.color).g + "," + ((Color32)obj.color).b);
                    }
                    nTileItem.AppendChild(nListObj);
                }
                nTileList.AppendChild(nTileItem);
            }
            root.AppendChild(nTileList);

            xDoc.AppendChild(root);

            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Indent = true;
            settings.IndentChars = "    ";
            settings.NewLineChars = System.Environment.NewLine;
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.Encoding = new System.Text.UTF8Encoding(false);


            XmlWriter writer = XmlWriter.Create(FileName, settings);

            xDoc.Save(writer);
            writer.Close();
        }

        /// <summary>
        /// Empties every list, including the object lists inside projects, groups and tiles and the
        /// indexes and textures inside packs. Anyone still holding one of those inner lists sees it
        /// emptied, not just dropped. NonClickResIndex, ScrollCtr, MovePos, ScreenScale and Matrix
        /// are left as they are.
        /// </summary>
        public void InitData()
        {
            foreach (zProject pj in PrjLst) pj.Objlst.Clear();
            PrjLst.Clear();

            foreach (zImagePack pack in PackLst)
            {
                pack.indexes.Clear();
                pack.ImageDatas.Clear();
            }
            PackLst.Clear();
            FontLst.Clear();

            foreach (zGroup gp in GroupLst) gp.Objlst.Clear();
            GroupLst.Clear();

            foreach (zTile tile in TileLst) tile.Objlst.Clear();
            TileLst.Clear();


            // Textures are destroyed, so any outside reference to them no longer points at a
            // valid texture. LoadXML takes those of its reuse list out of ResLst first.
            foreach (zResource res in ResLst)
                UnityEngine.Object.Destroy(res.ImageData);

            ResLst.Clear();
            TextLst.Clear();
        }

        /// <summary>
        /// Replaces the whole layout with the GameUI document in the Resources text asset FileName.
        /// Resources are read first so that later sections can name them by position, then optional
        /// image packs, optional groups, projects and tiles. The ResourceList, ProjectList and
        /// TileList elements must be present. ReList holds already loaded textures that are kept
        /// rather than loaded again.
        /// </summary>
        public void LoadXML(string FileName, List<zResource> ReList = null)
        {
            XmlDocument xDoc;


            // The match is by texture reference, so any ResLst entry holding one of ReList's
            // textures is spared from InitData's Destroy, whatever its file name.
            if (ReList != null) ResLst.RemoveAll(r => ReList.Exists(p => p.ImageData == r.ImageData));
            InitData();

            //Image----------------------
            xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            TextAsset data = Resources.Load(FileName, typeof(TextAsset)) as TextAsset;
            // Resources.Load gives null for a missing asset, and reading data.text then throws
            // before anything is parsed; by then InitData has already emptied the layout.
            xDoc.LoadXml(data.text);

            RootDir = System.IO.Path.GetDirectoryName(FileName);

            XmlNode nResList = xDoc.SelectSingleNode("GameUI/ResourceList");
            XmlNode node = nResList.FirstChild;
            while (node != null && node.NodeType == XmlNodeType.Element)
            {
                zResource res = null;
                zResource newResource = null;

                //UI 전환 전에 넣어졌었던 리소스는 넘어간다.
                if (ReList != null)
                {
                    // Matching is by FileName alone, not SubDir. When several ReList entries share
                    // a name, the last one wins because the loop keeps overwriting res.
                    IEnumerable<zResource> rs = ReList.Where(p => p.FileName == node.Attributes.GetNamedItem("FileName").Value);
                    foreach (zResource r in rs)
                    {
                        res = r;
                    }
                }

                // A fresh entry is made even when a texture is reused, so every field comes from
                // this file and only ImageData is shared.
                newResource = new zResource();

                newResource.FileName = node.Attributes.GetNamedItem("FileName").Value;
                newResource.SubDir = node.Attributes.GetNamedItem("SubDir").Value;
                newResource.PageX = int.Parse(node.Attributes.GetNamedItem("PageX").Value);
                newResource.PageY = int.Parse(node.Attributes.GetNamedItem("PageY").Value);
                newResource.PageCount = int.Parse(node.Attributes.GetNamedItem("PageCount").Value);
                newResource.PageWidth = float.Parse(node.Attributes.GetNamedItem("PageWidth").Value, CultureInfo.InvariantCulture);
                newResource.PageHeight = float.Parse(node.Attributes.GetNamedItem("PageHeight").Value, CultureInfo.InvariantCulture);
                // PageWidth and PageHeight from the file are replaced by one cell's fraction of
                // the texture (PageX 4 gives 0.25). AddResource fills the same fields with pixel
                // sizes, so the drawing, CreateObject and MixTexture take a cell's size from PageX
                // and PageY instead.
                newResource.PageWidth = 1.0f / newResource.PageX;
                newResource.PageHeight = 1.0f / newResource.PageY;


                // A reused texture is taken as it is. Otherwise the texture is loaded from
                // Resources after dropping SubDir's first character, so "/UI" with "Button" loads
                // "UI/Button"; a SubDir of one character or less loads from the Resources root.
                if (res != null)
                {
                    newResource.ImageData = res.ImageData;
                }
                else
                {
                    //이미지 읽기
                    if (newResource.SubDir.Length > 1)
                        newResource.ImageData = Resources.Load(newResource.SubDir.Remove(0, 1) + "/" + newResource.FileName, typeof(Texture2D)) as Texture2D;
                    else
                        newResource.ImageData = Resources.Load(newResource.FileName, typeof(Texture2D)) as Texture2D;

                    // A texture that fails to load is only logged. The entry is still added with
                    // null ImageData, so positions in ResLst keep matching the order of Image
                    // elements that objects and packs refer to.
                    if (newResource.ImageData == null)
                    {
                        Debug.Log("Error> Image Null - " + newResource.SubDir + "/" + newResource.FileName);
                    }
                }

                ResLst.Add(newResource);

                node = node.NextSibling;
            }



            // ImagePackList may be absent. Each Items index is resolved against ResLst, which now
            // holds this file's resources, and the pack keeps the texture reference itself. Later
            // renumbering of indexes therefore does not change which picture a pack shows. An
            // index outside ResLst throws.
            XmlNode nImgPackList = xDoc.SelectSingleNode("GameUI/ImagePackList");
            if (nImgPackList != null)
            {
                node = nImgPackList.FirstChild;
                while (node != null && node.NodeType == XmlNodeType.Element)
                {
                    XmlNode child = node.FirstChild;

                    zImagePack newPack = new zImagePack();

                    newPack.Name = node.Attributes.GetNamedItem("Name").Value;

                    while (child != null && child.NodeType == XmlNodeType.Element)
                    {
                        newPack.indexes.Add(int.Parse(child.Attributes.GetNamedItem("index").Value));

                        newPack.ImageDatas.Add(ResLst[int.Parse(child.Attributes.GetNamedItem("index").Value)].ImageData);

                        child = child.NextSibling;
                    }
                    node = node.NextSibling;
                    PackLst.Add(newPack);
                }
            }






            XmlNode nGroupList = xDoc.SelectSingleNode("GameUI/GroupList");
            // A missing GroupList leaves node null, so no groups are read.
            if (nGroupList != null) node = nGroupList.FirstChild; else node = null;
            while (node != null && node.NodeType == XmlNodeType.Element)
            {

                zGroup newGroup = new zGroup(true);

                newGroup.Name = node.Attributes.GetNamedItem("Name").Value;
                // Width and Height are taken as SaveXML last computed them; they are not
                // recomputed from the objects here.
                newGroup.Width = int.Parse(node.Attributes.GetNamedItem("Width").Value);
                newGroup.Height = int.Parse(node.Attributes.GetNamedItem("Height").Value);

                GroupLst.Add(newGroup);



                XmlNode child = node.FirstChild;

                while (child != null && child.NodeType == XmlNodeType.Element)
                {

                    zObject newObj = new zObject();

                    //처리 속도에 영향이 가므로 Replace는 사용 금지
                    newObj.index = int.Parse(child.Attributes.GetNamedItem("index").Value);
                    newObj.visible = bool.Parse(child.Attributes.GetNamedItem("visible").Value);
                    newObj.attrib = (zAttrib)Enum.Parse(typeof(zAttrib), child.Attributes.GetNamedItem("attrib").Value);
                    // The attribute holds a, r, g, b bytes while Color takes r, g, b, a, hence the
                    // order 1, 2, 3, 0. "255,255,0,0" loads as opaque red.
                    string[] color = child.Attributes.GetNamedItem("color").Value.Split(',');
                    newObj.color = new Color(float.Parse(color[1]) / 255.0f, float.Parse(color[2]) / 255.0f, float.Parse(color[3]) / 255.0f, float.Parse(color[0]) / 255.0f);
                    newObj.Page = int.Parse(child.Attributes.GetNamedItem("Page").Value);
                    newObj.Speed = float.Parse(child.Attributes.GetNamedItem("Speed").Value, CultureInfo.InvariantCulture);
                    newObj.x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                    newObj.y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                    newObj.width = float.Parse(child.Attributes.GetNamedItem("width").Value, CultureInfo.InvariantCulture);
                    newObj.height = float.Parse(child.Attributes.GetNamedItem("height").Value, CultureInfo.InvariantCulture);
                    newObj.Name = child.Attributes.GetNamedItem("Name").Value;
                    newObj.FileName = child.Attributes.GetNamedItem("FileName").Value;
                    newObj.SubDir = child.Attributes.GetNamedItem("SubDir").Value;

                    // For an aText object while strings are loaded, index names a TextLst entry.
                    // That entry's text, alignment name and font position replace FileName, SubDir
                    // and index, so afterwards index holds the font position.
                    if (newObj.attrib == zAttrib.aText && TextLst.Count > 0)
                    {
                        newObj.FileName = TextLst[newObj.index].Text;
                        newObj.SubDir = TextLst[newObj.index].Align;
                        newObj.index = TextLst[newObj.index].FontIdx;
                    }

                    //속성 검사
                    if (newObj.attrib == zAttrib.aText)
                    {
                        // For text objects, SubDir carries the alignment name: "Near" is left,
                        // "Far" is right and anything else is centred.
                        switch (newObj.SubDir)
                        {
                            case "Near": { newObj.TxtAnchor = TextAnchor.MiddleLeft; } break;
                            case "Far": { newObj.TxtAnchor = TextAnchor.MiddleRight; } break;
                            default: { newObj.TxtAnchor = TextAnchor.MiddleCenter; } break;
                        }
                    }


                    // For images and buttons, any index other than −1 becomes a direct reference
                    // to that ResLst entry, which DrawObject and MixTexture read; an index past
                    // ResLst throws. Other kinds keep index as a position in their own list.
                    if (newObj.index != -1)
                    {
                        switch (newObj.attrib)
                        {
                            case zAttrib.aImage:
                            case zAttrib.aButton:
                                newObj.Resource = ResLst[newObj.index];
                                break;
                        }
                    }

                    newGroup.Objlst.Add(newObj);

                    child = child.NextSibling;
                }
                // Next Group....
                node = node.NextSibling;
            }



            XmlNode nPrjList = xDoc.SelectSingleNode("GameUI/ProjectList");
            node = nPrjList.FirstChild;
            while (node != null && node.NodeType == XmlNodeType.Element)
            {

                // Project objects are parsed the same way as group objects above, and each also
                // gets a rect.
                zProject newProject = new zProject(true);
                newProject.Name = node.Attributes.GetNamedItem("Name").Value;
                newProject.visible = bool.Parse(node.Attributes.GetNamedItem("visible").Value);


                PrjLst.Add(newProject);

                XmlNode child = node.FirstChild;

                while (child != null && child.NodeType == XmlNodeType.Element)
                {
                    zObject newObj = new zObject();

                    //처리 속도에 영향이 가므로 Replace는 사용 금지
                    newObj.index = int.Parse(child.Attributes.GetNamedItem("index").Value);
                    newObj.visible = bool.Parse(child.Attributes.GetNamedItem("visible").Value);
                    newObj.attrib = (zAttrib)Enum.Parse(typeof(zAttrib), child.Attributes.GetNamedItem("attrib").Value);
                    string[] color = child.Attributes.GetNamedItem("color").Value.Split(',');
                    newObj.color = new Color(float.Parse(color[1]) / 255.0f, float.Parse(color[2]) / 255.0f, float.Parse(color[3]) / 255.0f, float.Parse(color[0]) / 255.0f);
                    newObj.Page = int.Parse(child.Attributes.GetNamedItem("Page").Value);
                    newObj.Speed = float.Parse(child.Attributes.GetNamedItem("Speed").Value, CultureInfo.InvariantCulture);
                    newObj.x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                    newObj.y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                    newObj.width = float.Parse(child.Attributes.GetNamedItem("width").Value, CultureInfo.InvariantCulture);
                    newObj.height = float.Parse(child.Attributes.GetNamedItem("height").Value, CultureInfo.InvariantCulture);
                    newObj.Name = child.Attributes.GetNamedItem("Name").Value;
                    newObj.FileName = child.Attributes.GetNamedItem("FileName").Value;
                    newObj.SubDir = child.Attributes.GetNamedItem("SubDir").Value;

                    if (newObj.attrib == zAttrib.aText && TextLst.Count > 0)
                    {
                        newObj.FileName = TextLst[newObj.index].Text;
                        newObj.SubDir = TextLst[newObj.index].Align;
                        newObj.index = TextLst[newObj.index].FontIdx;
                    }

                    //속성 검사
                    if (newObj.attrib == zAttrib.aText)
                    {
                        switch (newObj.SubDir)
                        {
                            case "Near": { newObj.TxtAnchor = TextAnchor.MiddleLeft; } break;
                            case "Far": { newObj.TxtAnchor = TextAnchor.MiddleRight; } break;
                            default: { newObj.TxtAnchor = TextAnchor.MiddleCenter; } break;
                        }
                    }

                    // DrawObject draws from rect, while the hit test reads x, y, width and height.
                    // After changing those fields, rect has to be rebuilt for the drawing to
                    // follow.
                    newObj.rect = new Rect(newObj.x, newObj.y, newObj.width, newObj.height);

                    if (newObj.index != -1)
                    {
                        switch (newObj.attrib)
                        {
                            case zAttrib.aImage:
                            case zAttrib.aButton:
                                newObj.Resource = ResLst[newObj.index];
                                break;
                        }
                    }

                    newProject.Objlst.Add(newObj);

                    child = child.NextSibling;
                }
                // Next Project....
                node = node.NextSibling;
            }



            XmlNode nTileList = xDoc.SelectSingleNode("GameUI/TileList");
            node = nTileList.FirstChild;
            while (node != null && node.NodeType == XmlNodeType.Element)
            {
                // Tiles are read like projects, with an integer start position and size in place
                // of visibility.
                zTile newTile = new zTile(true);
                newTile.Name = node.Attributes.GetNamedItem("Name").Value;
                newTile.StartPosX = int.Parse(node.Attributes.GetNamedItem("StartPosX").Value);
                newTile.StartPosY = int.Parse(node.Attributes.GetNamedItem("StartPosY").Value);
                newTile.Width = int.Parse(node.Attributes.GetNamedItem("Width").Value);
                newTile.Height = int.Parse(node.Attributes.GetNamedItem("Height").Value);

                TileLst.Add(newTile);

                XmlNode child = node.FirstChild;

                while (child != null && child.NodeType == XmlNodeType.Element)
                {
                    zObject newObj = new zObject();

                    //처리 속도에 영향이 가므로 Replace는 사용 금지
                    newObj.index = int.Parse(child.Attributes.GetNamedItem("index").Value);
                    newObj.visible = bool.Parse(child.Attributes.GetNamedItem("visible").Value);
                    newObj.attrib = (zAttrib)Enum.Parse(typeof(zAttrib), child.Attributes.GetNamedItem("attrib").Value);
                    string[] color = child.Attributes.GetNamedItem("color").Value.Split(',');
                    newObj.color = new Color(float.Parse(color[1]) / 255.0f, float.Parse(color[2]) / 255.0f, float.Parse(color[3]) / 255.0f, float.Parse(color[0]) / 255.0f);
                    newObj.Page = int.Parse(child.Attributes.GetNamedItem("Page").Value);
                    newObj.Speed = float.Parse(child.Attributes.GetNamedItem("Speed").Value, CultureInfo.InvariantCulture);
                    newObj.x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                    newObj.y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                    newObj.width = float.Parse(child.Attributes.GetNamedItem("width").Value, CultureInfo.InvariantCulture);
                    newObj.height = float.Parse(child.Attributes.GetNamedItem("height").Value, CultureInfo.InvariantCulture);
                    newObj.Name = child.Attributes.GetNamedItem("Name").Value;
                    newObj.FileName = child.Attributes.GetNamedItem("FileName").Value;
                    newObj.SubDir = child.Attributes.GetNamedItem("SubDir").Value;

                    if (newObj.attrib == zAttrib.aText && TextLst.Count > 0)
                    {
                        newObj.FileName = TextLst[newObj.index].Text;
                        newObj.SubDir = TextLst[newObj.index].Align;
                        newObj.index = TextLst[newObj.index].FontIdx;
                    }

                    //속성 검사
                    if (newObj.attrib == zAttrib.aText)
                    {
                        switch (newObj.SubDir)
                        {
                            case "Near": { newObj.TxtAnchor = TextAnchor.MiddleLeft; } break;
                            case "Far": { newObj.TxtAnchor = TextAnchor.MiddleRight; } break;
                            default: { newObj.TxtAnchor = TextAnchor.MiddleCenter; } break;
                        }
                    }

                    if (newObj.index != -1)
                    {
                        switch (newObj.attrib)
                        {
                            case zAttrib.aImage:
                            case zAttrib.aButton:
                                newObj.Resource = ResLst[newObj.index];
                                break;
                        }
                    }

                    newTile.Objlst.Add(newObj);

                    child = child.NextSibling;
                }
                // Next Tile....
                node = node.NextSibling;
            }

        }

        /// <summary>
        /// Swaps two projects and returns false for equal or out-of-range positions. Later projects
        /// draw on top and win hit tests, so this changes which one covers the other.
        /// </summary>
        public bool Prj_Swap(int firstIndex, int secondIndex)
        {
            if (firstIndex < 0 || secondIndex < 0 || firstIndex >= PrjLst.Count || secondIndex >= PrjLst.Count || firstIndex == secondIndex)
                return false;
            zProject tmp = PrjLst[firstIndex];
            PrjLst[firstIndex] = PrjLst[secondIndex];
            PrjLst[secondIndex] = tmp;
            return true;
        }

        /// <summary>
        /// Removes the project and then reinserts it, so AfterIndex is a position in the list after
        /// removal. Moving 0 to 2 in A, B, C, D gives B, C, A, D, and moving 0 to Count − 1 puts
        /// the project last. Returns false when the positions are equal or AfterIndex is not below
        /// Count.
        /// </summary>
        public bool Prj_Move(int NowIndex, int AfterIndex)
        {
            if (NowIndex == AfterIndex) return false;
            if (AfterIndex >= PrjLst.Count) return false;            

            zProject tmp = PrjLst[NowIndex];
            PrjLst.RemoveAt(NowIndex);
            PrjLst.Insert(AfterIndex, tmp);
            return true;
        }

        /// <summary>
        /// Same remove-then-insert rule as Prj_Move, applied to tiles.
        /// </summary>
        public bool Tile_Move(int NowIndex, int AfterIndex)
        {
            if (NowIndex == AfterIndex) return false;
            if (AfterIndex >= TileLst.Count) return false;

            zTile tmp = TileLst[NowIndex];
            TileLst.RemoveAt(NowIndex);
            TileLst.Insert(AfterIndex, tmp);
            return true;
        }

        /// <summary>
        /// SelectTab picks the list that PrjIdx refers to: 0 for GroupLst, 1 for PrjLst and 2 for
        /// TileLst. Swapping changes draw order and which object wins a hit. LastObj still holds a
        /// position, which now names the other object. Any other SelectTab value swaps nothing and
        /// returns true.
        /// </summary>
        public bool Obj_Swap(int PrjIdx, int firstIndex, int secondIndex, int SelectTab = 1)
        {
            zObject tmp;

            switch (SelectTab)
            {
                case 0:
                    if (firstIndex < 0 || secondIndex < 0 || firstIndex >= GroupLst[PrjIdx].Objlst.Count || secondIndex >= GroupLst[PrjIdx].Objlst.Count || firstIndex == secondIndex)
                        return false;
                    tmp = GroupLst[PrjIdx].Objlst[firstIndex];
                    GroupLst[PrjIdx].Objlst[firstIndex] = GroupLst[PrjIdx].Objlst[secondIndex];
                    GroupLst[PrjIdx].Objlst[secondIndex] = tmp;
                    break;

                case 1:
                    if (firstIndex < 0 || secondIndex < 0 || firstIndex >= PrjLst[PrjIdx].Objlst.Count || secondIndex >= PrjLst[PrjIdx].Objlst.Count || firstIndex == secondIndex)
                        return false;
                    tmp = PrjLst[PrjIdx].Objlst[firstIndex];
                    PrjLst[PrjIdx].Objlst[firstIndex] = PrjLst[PrjIdx].Objlst[secondIndex];
                    PrjLst[PrjIdx].Objlst[secondIndex] = tmp;
                    break;

                case 2:
                    if (firstIndex < 0 || secondIndex < 0 || firstIndex >= TileLst[PrjIdx].Objlst.Count || secondIndex >= TileLst[PrjIdx].Objlst.Count || firstIndex == secondIndex)
                        return false;
                    tmp = TileLst[PrjIdx].Objlst[firstIndex];
                    TileLst[PrjIdx].Objlst[firstIndex] = TileLst[PrjIdx].Objlst[secondIndex];
                    TileLst[PrjIdx].Objlst[secondIndex] = tmp;
                    break;
            }
            return true;
        }

        public int GetSelectTileIndex()
        {
            return -1;
        }

        /// <summary>
        /// Draws the whole texture when it has one page; otherwise it draws one cell of a PageX ×
        /// PageY grid, numbered row by row from the top-left. Texture coordinates start at the
        /// bottom, so the row is flipped. With PageX 4 and PageY 2, page 5 is column 1, row 1 and
        /// gives the rect (0.25, 0, 0.25, 0.5), while page 0 gives (0, 0.5, 0.25, 0.5).
        /// </summary>
        public void DrawResource(zResource Res, Rect Rc, int Page)
        {
            if (Res.PageCount == 1)
            {
                GUI.DrawTexture(Rc, Res.ImageData);
            }
            else
            {
                GUI.DrawTextureWithTexCoords(Rc, Res.ImageData,
                    new Rect((Page % Res.PageX) * (1.0f / Res.PageX),
                            ((Res.PageY - 1 - (Page / Res.PageX))) * (1.0f / Res.PageY), 1.0f / Res.PageX, 1.0f / Res.PageY));
            }

        }

        /// <summary>
        /// x and y are the parent origin: a project's position or, inside groups, the accumulated
        /// group positions. The object's own place comes from its rect.
        /// </summary>
        public void DrawObject(zObject Obj, float x = 0, float y = 0)
        {
            //표시 위치의 원점
            Rect rc = Obj.rect;
            rc.x += x;
            rc.y += y;

            switch (Obj.attrib)
            {
                case zAttrib.aImage:
                case zAttrib.aButton:

                    GUI.color = Obj.color;

                    // A negative width moves the rect start right by the absolute width, so the
                    // rect still spans x to x + |width| as the hit test expects; for x 100 and
                    // width −50 the rect starts at 150.
                    if (Obj.width < 0)
                        rc.x -= rc.width;


                    // The current GUI.matrix is saved into Matrix and put back after drawing, so
                    // only this object is rotated. The pivot is the object's x and y plus
                    // RotOffect, converted to a screen point.
                    if (Obj.RotAngle != 0)
                    {
                        Matrix = GUI.matrix;
                        GUIUtility.RotateAroundPivot(Obj.RotAngle, GUIUtility.GUIToScreenPoint(new Vector2(Obj.x + Obj.RotOffect.x, Obj.y + Obj.RotOffect.y)));
                    }

                    // Index −1 draws nothing, but the tint and rotation are still applied and
                    // undone. The cell choice follows the same rule as DrawResource.
                    if (Obj.index != -1)
                    {
                        if (Obj.Resource.PageCount == 1)
                        {
                            GUI.DrawTexture(rc, Obj.Resource.ImageData);
                        }
                        else
                        {
                            GUI.DrawTextureWithTexCoords(rc, Obj.Resource.ImageData,
                                new Rect((Obj.Page % Obj.Resource.PageX) * (1.0f / Obj.Resource.PageX),
                                        ((Obj.Resource.PageY - 1 - (Obj.Page / Obj.Resource.PageX))) * (1.0f / Obj.Resource.PageY), 1.0f / Obj.Resource.PageX, 1.0f / Obj.Resource.PageY));
                        }
                    }

                    GUI.color = GuiColor;

                    if( Obj.RotAngle != 0)
                        GUI.matrix = Matrix;

                    break;
                // Pack images are whole textures: index picks the pack and Page picks the texture
                // inside it, with no tint and no page grid.
                case zAttrib.aImgPack:
                    {
                        GUI.DrawTexture(rc, PackLst[Obj.index].ImageDatas[Obj.Page]);
                    }
                    break;

                // Nothing is drawn; such an object only provides a clickable area.
                case zAttrib.aRect:
                    break;

                // index picks a GUI.skin.customStyles entry, and its alignment and text colour are
                // changed on that shared style, so they stay set for anything else drawn with it.
                // Typed text is kept in FileName only while isEditMode is true; otherwise the
                // field is shown but each frame's edits are dropped.
                case zAttrib.aEdit:
                    {
                        GUI.skin.customStyles[Obj.index].alignment = Obj.TxtAnchor;
                        GUI.skin.customStyles[Obj.index].normal.textColor = Obj.color;

                        if (isEditMode)
                        {
                            // The control name matches the one the hit test passes to
                            // GUI.FocusControl.
                            GUI.SetNextControlName(Obj.Name + Obj.x.ToString());
                            Obj.FileName = GUI.TextField(rc, Obj.FileName, GUI.skin.customStyles[Obj.index]);
                        }
                        else
                            GUI.TextField(rc, Obj.FileName, GUI.skin.customStyles[Obj.index]);
                    }
                    break;

                // Same as the single-line field above, drawn as a multi-line TextArea.
                case zAttrib.aMemo:
                    {
                        GUI.skin.customStyles[Obj.index].alignment = Obj.TxtAnchor;
                        GUI.skin.customStyles[Obj.index].normal.textColor = Obj.color;

                        if (isEditMode)
                        {
                            GUI.SetNextControlName(Obj.Name + Obj.x.ToString());
                            Obj.FileName = GUI.TextArea(rc, Obj.FileName, GUI.skin.customStyles[Obj.index]);
                        }
                        else
                            GUI.TextArea(rc, Obj.FileName, GUI.skin.customStyles[Obj.index]);
                    }
                    break;

                // The text is drawn 1 pixel up and to the left of rect in the object's colour. For
                // white text, a black copy is drawn at rect first, so it shows as a dark shadow
                // below and to the right.
                case zAttrib.aText:
                    {
                        GUI.skin.customStyles[Obj.index].alignment = Obj.TxtAnchor;

                        if (Obj.color == Color.white)
                        {
                            GUI.skin.customStyles[Obj.index].normal.textColor = Color.black;
                            GUI.Label(rc, Obj.FileName, GUI.skin.customStyles[Obj.index]);
                        }

                        rc.x -= 1;
                        rc.y -= 1;

                        GUI.skin.customStyles[Obj.index].normal.textColor = Obj.color;
                        GUI.Label(rc, Obj.FileName, GUI.skin.customStyles[Obj.index]);
                    }
                    break;

                // The group's objects are drawn through DrawObjectList at this object's x and y
                // plus the parent origin, so nested groups add up their offsets. This object's own
                // rect plays no part in the placement.
                case zAttrib.aGroup:
                    {
                        DrawObjectList(GroupLst[Obj.index].Objlst, x + Obj.x, y + Obj.y);
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws visible objects in list order, so later entries cover earlier ones; the hit test
        /// searches in the reverse order.
        /// </summary>
        public void DrawObjectList(List<zObject> OList, float x = 0, float y = 0)
        {
            foreach (zObject obj in OList)
                if (obj.visible)
                    DrawObject(obj, x, y);
        }


        /// <summary>
        /// Call once per frame. It forwards to ScrollCtr and, on a fresh left-button press, clears
        /// isMouseUpScroll so the release that follows can be reported again.
        /// </summary>
        public void Update() {
            if (ScrollCtr != null)
                ScrollCtr.Update();
            
            if( Input.GetMouseButtonDown(0) ==  true)
                isMouseUpScroll = false;
        }
        /// <summary>
        /// Uses GUI calls, so it has to run inside OnGUI. With UseMatrix true, the GUI matrix
        /// becomes a scale by ScreenScale followed by a translation by MovePos, and it is stored in
        /// Matrix for the hit test. With UseMatrix false, both are left as they were.
        /// </summary>
        public void DrawAllObject(bool UseMatrix = true)
        {
            if (UseMatrix) GUI.matrix = Matrix = Matrix4x4.TRS(new Vector3(MovePos.x, MovePos.y, 0), Quaternion.identity, ScreenScale);

            // The pointer is read after the matrix is set because ScreenToGUIPoint maps through
            // the current GUI.matrix into layout coordinates. One touch sets LastMousePos, and two
            // touches also set LastTouchPos. With any other touch count, the mouse is read only in
            // the Windows editor and player; elsewhere LastMousePos keeps its previous value.
            if (Input.touchCount == 1)
            {
                LastMousePos = GUIUtility.ScreenToGUIPoint(new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y));        //마우스 터치 위치
            }
            else if (Input.touchCount == 2)
            {
                LastMousePos = GUIUtility.ScreenToGUIPoint(new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y));        //마우스 터치 위치
                LastTouchPos = GUIUtility.ScreenToGUIPoint(new Vector2(Input.touches[1].position.x, Screen.height - Input.touches[1].position.y));        //마우스 터치 위치
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                LastMousePos = GUIUtility.ScreenToGUIPoint(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
            }

            // pj also counts hidden projects, so the callback and ScrollCtr.Draw receive the
            // project's position in PrjLst.
            int pj = 0;
            foreach (zProject p in PrjLst)
            {
                if (p.visible == true)
                {
                    if (onPrjDrawFinish != null) onPrjDrawFinish(pj, true);//prj

                    foreach (zObject obj in p.Objlst)
                    {
                        if (obj.visible == true)
                            DrawObject(obj, p.x, p.y);
                    }

                    // Scroll content is drawn over the project's objects and before the closing
                    // callback.
                    if (ScrollCtr != null) ScrollCtr.Draw(pj);

                    if (onPrjDrawFinish != null) onPrjDrawFinish(pj, false);//prj
                }
                pj++;
            }
        }

        /// <summary>
        /// value값을 오른쪽정렬로 배치
        /// [0~ 21억]
        /// [1]    0000000001
        /// ~
        /// [12!]  0012340000
        /// </summary>        
        /// <param name="pj"></param>
        /// <param name="oj"></param>
        /// <param name="value"></param>
        /// <param name="oj_length"></param>        
        public void SetNumberObjEx(int pj, int oj, int value, int oj_length)
        {
            // The oj_length consecutive objects starting at oj each show one character, as a page
            // of the first object's texture. The value is right-aligned and unused leading slots
            // are hidden; a value with more characters than slots leaves every slot unchanged.
            // When that texture has 11 pages, a thousands separator is added and each ',' is shown
            // as page 10. For 12345 in 8 slots, "12,345" fills slots 2 to 7 with pages 1, 2, 10,
            // 3, 4, 5 and hides slots 0 and 1.
            string val;
            if (PrjLst[pj].Objlst[oj].Resource.PageCount == 11)
                val = value.ToString("#,0");
            else
                val = value.ToString();

            if (oj_length < val.Length)  //out of size
                return;

            int vLength = val.Length;
            int nowCount = oj_length;

            while (vLength > 0)
            {
                vLength--;
                nowCount--;
                if (val[vLength] == ',')
                    PrjLst[pj].Objlst[oj + nowCount].Page = 10;
                else
                    PrjLst[pj].Objlst[oj + nowCount].Page = int.Parse(val[vLength].ToString());

                PrjLst[pj].Objlst[oj + nowCount].visible = true;
            }

            while (nowCount > 0)
            {
                nowCount--;
                PrjLst[pj].Objlst[oj + nowCount].visible = false;
            }
        }

        public void SetNumberObj(int Prj, int StartNumObj, int value, int man)
        {
            // man is the place value of the first slot, so man 1000 uses four consecutive objects,
            // each showing one digit as its page. Leading zeros are hidden, zeros after the first
            // non-zero digit are shown, and the last slot is always shown. Tracing 305 with man
            // 1000 gives pages 0, 3, 0, 5 with only the first slot hidden. Negative values change
            // nothing.
            if (value < 0) return;

            bool first = true;

            // A value too large for the slots, 10000 or more with man 1000, is shown as 0.
            if (value >= man * 10) value = 0;

            while (!(man < 10))
            {
                PrjLst[Prj].Objlst[StartNumObj].Page = value / man;

                if (first) { PrjLst[Prj].Objlst[StartNumObj].visible = System.Convert.ToBoolean(value / man); first = false; }
                else
                {
                    // Adding the previous slot's visibility as 0 or 1 keeps a zero digit visible
                    // once any earlier slot is shown.
                    PrjLst[Prj].Objlst[StartNumObj].visible = System.Convert.ToBoolean((value / man) + System.Convert.ToInt32(PrjLst[Prj].Objlst[StartNumObj - 1].visible));
                }
                value = value - (value / man) * man;
                StartNumObj++;
                man = man / 10;
            }

            PrjLst[Prj].Objlst[StartNumObj].Page = value;
            PrjLst[Prj].Objlst[StartNumObj].visible = true;
        }

        /// <summary>
        /// Puts the value's digits in the last slots of ValueCnt objects and hides the rest. It
        /// then moves the shown digits so the number is centred in the space of ValueCnt slots
        /// spaced interval apart, measured from the first slot's x. For ValueCnt 5, value 42,
        /// interval 20 and first x 100, three slots are hidden, startx is 3 × 20 / 2 + 100 = 130,
        /// and the digits go to 130 and 150.
        /// </summary>
        public void SetNumberCenter(int Prj, int StartNumObj, int value, int ValueCnt, int interval)
        {
            string n = value.ToString();
            if (ValueCnt < n.Length) return;  //범위안에서    

            // The first slot moves only when every slot is used, and then to its own x, so
            // repeated calls keep the same reference point.
            int startx = (ValueCnt - n.Length) * interval / 2 + (int)PrjLst[Prj].Objlst[StartNumObj].x;
            int lastNumObj = StartNumObj + (ValueCnt - n.Length);

            for (int i = StartNumObj; i < lastNumObj; i++)
                PrjLst[Prj].Objlst[i].visible = false;

            for (int i = 0; i < n.Length; i++)
            {
                PrjLst[Prj].Objlst[lastNumObj + i].Page = System.Convert.ToInt16(n[i].ToString());
                PrjLst[Prj].Objlst[lastNumObj + i].visible = true;

                PrjLst[Prj].Objlst[lastNumObj + i].x = startx + interval * i;
            }
        }

        /// <summary>
        /// Same layout as the overload above, applied to any object list instead of a project's.
        /// </summary>
        public void SetNumberCenter(List<zObject> Objlst, int StartNumObj, int value, int ValueCnt, int interval)
        {
            string n = value.ToString();
            if (ValueCnt < n.Length) return;  //범위안에서    

            int startx = (ValueCnt - n.Length) * interval / 2 + (int)Objlst[StartNumObj].x;
            int lastNumObj = StartNumObj + (ValueCnt - n.Length);

            for (int i = StartNumObj; i < lastNumObj; i++)
                Objlst[i].visible = false;

            for (int i = 0; i < n.Length; i++)
            {
                Objlst[lastNumObj + i].Page = System.Convert.ToInt16(n[i].ToString());
                Objlst[lastNumObj + i].visible = true;
                Objlst[lastNumObj + i].x = startx + interval * i;
            }
        }
        #region 수정
        /// <summary>
        /// Returns the first entry whose FileName equals filename exactly, or −1. SubDir is not
        /// compared, so two textures with the same name in different folders resolve to the first.
        /// </summary>
        public int FindResource(string filename)
        {
            int i = 0;
            foreach (zResource res in ResLst)
            {
                if (res.FileName == filename) return i;
                i++;
            }
            return -1;
        }
        #endregion


        public bool ImagePack_Delele(int index, out string Log)
        {
            Log = "";

            return false;
        }

        /// <summary>
        /// Refuses while any string still uses the font and reports that string's text in Log.
        /// Otherwise it removes the font and shifts every higher FontIdx down. If B is removed from
        /// fonts A, B, C, a string that used C moves from position 2 to 1 and still uses C. An
        /// index outside FontLst throws from RemoveAt.
        /// </summary>
        public bool Font_Delete(int index, out string Log)
        {
            Log = "";
            foreach (zText tx in TextLst)
            {
                if (tx.FontIdx == index)
                {
                    Log = tx.Text;
                    return false;
                }
            }

            FontLst.RemoveAt(index);

            foreach (zText tx in TextLst)
            {
                if (tx.FontIdx > index)
                {
                    tx.FontIdx--;
                }
            }
            return true;
        }

        /// <summary>
        /// Refuses while a project's aText object has an index equal to the string's position, and
        /// names that project and object in Log. Otherwise it removes the string and shifts higher
        /// indexes of project text objects down. Only PrjLst objects are checked and renumbered.
        /// </summary>
        public bool Text_Delete(int index, out string Log)
        {
            Log = "";

            foreach (zProject prj in PrjLst)
            {
                foreach (zObject obj in prj.Objlst)
                {
                    if (obj.attrib == zAttrib.aText && obj.index == index)
                    {
                        Log = prj.Name + "  -   " + obj.Name;
                        return false;
                    }
                }
            }

            TextLst.RemoveAt(index);

            foreach (zProject prj in PrjLst)
            {
                foreach (zObject obj in prj.Objlst)
                {
                    if (obj.attrib == zAttrib.aText && obj.index > index)
                    {
                        obj.index--;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks every project, group and tile list for an object of kind att whose index equals
        /// index. For the first one found, it returns "PrjLst:", "GroupLst:" or "zTile:" followed
        /// by the container and object names. An empty result means none was found, and with
        /// JustCheck the method stops there. Otherwise objects of that kind above index, including
        /// those in ScrollCtr's lists, move down one. No entry is removed here; the caller removes
        /// it.
        /// </summary>
        public string DeleteAttribObject(int index, zAttrib att, bool JustCheck = false)
        {
            string LogStr = "";

            foreach (zProject prj in PrjLst)
            {
                if (Resource_Delele_Front_Sub(prj.Objlst, index, att, ref LogStr) == false)
                {
                    LogStr = "PrjLst:" + prj.Name + "-" + LogStr;
                    return LogStr;
                }
            }

            foreach (zGroup gp in GroupLst)
            {
                if (Resource_Delele_Front_Sub(gp.Objlst, index, att, ref LogStr) == false)
                {
                    LogStr = "GroupLst:" + gp.Name + "-" + LogStr;
                    return LogStr;
                }
            }

            foreach (zTile tile in TileLst)
            {
                if (Resource_Delele_Front_Sub(tile.Objlst, index, att, ref LogStr) == false)
                {
                    LogStr = "zTile:" + tile.Name + "-" + LogStr;
                    return LogStr;
                }
            }

            //오브젝트에 있는지 확인 하기
            if (JustCheck == true) return "";

            foreach (zProject prj in PrjLst)
            {
                Resource_Delele_Back_Sub(prj.Objlst, index, att);
            }

            foreach (zGroup gp in GroupLst)
            {
                Resource_Delele_Back_Sub(gp.Objlst, index, att);
            }

            foreach (zTile tile in TileLst)
            {
                Resource_Delele_Back_Sub(tile.Objlst, index, att);
            }

            if (ScrollCtr != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<int, zScroll> scroll in ScrollCtr.Scrolls) Resource_Delele_Back_Sub(scroll.Value.Objlst, index, att);
            }
            return "";
        }
        /// <summary>
        /// True when no image or button object in the list uses texture position index; otherwise
        /// false, with that object's name in Log.
        /// </summary>
        private bool Resource_Delele_Front_Sub(List<zObject> Objlst, int index, ref string Log)
        {
            foreach (zObject obj in Objlst)
            {
                if (obj.index == index)
                {
                    switch (obj.attrib)
                    {
                        case zAttrib.aImage:
                        case zAttrib.aButton:
                            Log = obj.Name;
                            return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Same check for objects of one given attrib, whatever their kind.
        /// </summary>
        private bool Resource_Delele_Front_Sub(List<zObject> Objlst, int index, zAttrib Att, ref string Log)
        {
            foreach (zObject obj in Objlst)
            {
                if (obj.index == index && obj.attrib == Att)
                {
                    Log = obj.Name;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves image and button objects above the removed texture position down one, so they keep
        /// naming the same texture.
        /// </summary>
        private void Resource_Delele_Back_Sub(List<zObject> Objlst, int index)
        {
            foreach (zObject obj in Objlst)
            {
                if (obj.index > index)
                {
                    switch (obj.attrib)
                    {
                        case zAttrib.aImage:
                        case zAttrib.aButton:
                            obj.index--;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same shift, limited to objects of attrib Att.
        /// </summary>
        private void Resource_Delele_Back_Sub(List<zObject> Objlst, int index, zAttrib Att)
        {
            foreach (zObject obj in Objlst)
            {
                if (obj.index > index && obj.attrib == Att)
                    obj.index--;
            }
        }

        /// <summary>
        /// Removes texture entry index only when no image or button in projects, groups or tiles
        /// and no image pack uses it; otherwise Log names the first user and nothing changes. After
        /// removal, every higher position in those objects and packs moves down one. The texture
        /// itself is not destroyed, and objects' Resource references keep pointing at the same
        /// entries.
        /// </summary>
        public bool Resource_Delele(int index, out string Log)
        {
            Log = "";

            foreach (zProject prj in PrjLst)
            {
                if (Resource_Delele_Front_Sub(prj.Objlst, index, ref Log) == false)
                {
                    Log = "PrjLst:" + prj.Name + "-" + Log;
                    return false;
                }
            }

            foreach (zGroup gp in GroupLst)
            {
                if (Resource_Delele_Front_Sub(gp.Objlst, index, ref Log) == false)
                {
                    Log = "GroupLst:" + gp.Name + "-" + Log;
                    return false;
                }
            }

            foreach (zTile tile in TileLst)
            {
                if (Resource_Delele_Front_Sub(tile.Objlst, index, ref Log) == false)
                {
                    Log = "zTile:" + tile.Name + "-" + Log;
                    return false;
                }
            }

            foreach (zImagePack pack in PackLst)
            {
                foreach (int resIdx in pack.indexes)
                    if (resIdx == index)
                    {
                        Log = "zImagePack > " + pack.Name;
                        return false;
                    }
            }

            ResLst.RemoveAt(index);

            foreach (zProject prj in PrjLst)
            {
                Resource_Delele_Back_Sub(prj.Objlst, index);
            }

            foreach (zGroup gp in GroupLst)
            {
                Resource_Delele_Back_Sub(gp.Objlst, index);
            }



            foreach (zTile tile in TileLst)
            {
                Resource_Delele_Back_Sub(tile.Objlst, index);
            }

            foreach (zImagePack pack in PackLst)
            {
                for (int i = 0; i < pack.indexes.Count; i++)
                    if (pack.indexes[i] > index)
                        pack.indexes[i]--;
            }
            return true;
        }


        /// <summary>
        /// Loads a texture and appends it, returning its new position, or −1 when the file is
        /// missing or no texture loads. Inside the Resources folder the path is SubDir + "/" +
        /// FileName. Otherwise zUtil.GetStoragePath(), SubDir and FileName are joined with no
        /// separator added.
        /// </summary>
        public int AddResource(string SubDir, string FileName, int Pagex = 1, int Pagey = 1, bool isInsideFolder = true)
        {
            zResource newResource = new zResource();

            newResource.FileName = FileName;
            newResource.SubDir = SubDir;
            newResource.PageX = Pagex;
            newResource.PageY = Pagey;
            newResource.PageCount = Pagex * Pagey;

            if (isInsideFolder)
                newResource.ImageData = Resources.Load(SubDir + "/" + FileName, typeof(Texture2D)) as Texture2D;
            else
            {
                if (System.IO.File.Exists(zUtil.GetStoragePath() + SubDir + FileName) == false) return -1;
                newResource.ImageData = zUtil.LoadTextureFile(zUtil.GetStoragePath() + SubDir + FileName);
            }
            if (newResource.ImageData == null) return -1;


            // One cell's size by integer division: a texture 256 pixels wide with Pagex 3 gives
            // 85.
            newResource.PageWidth = newResource.ImageData.width / Pagex;
            newResource.PageHeight = newResource.ImageData.height / Pagey;

            ResLst.Add(newResource);

            return ResLst.Count - 1;
        }

        //attrib -  GameUI.aImage          : index = Resource Index
        //attrib -- GameUI.aText           : index = Text Index
        //attrib -- GameUI.aButton          : index = Resource Index
        public zObject CreateObject(int Prj, string ObjName, int index, zAttrib attrib = zAttrib.aImage,
            int x = 0, int y = 0, int width = 0, int height = 0,
            bool visible = true, int Speed = 0, int Page = 1)
        {
            // For an image or button, a width or height of 0 takes one cell of its texture in
            // pixels: a 512×256 texture with PageX 4 and PageY 2 gives 128×128. Other kinds keep
            // the given size and get no Resource link. The rect is built from the final values,
            // and the default Page of 1 is the second cell. With Prj −1 nothing is added to any
            // list, and the object is still returned.
            zObject newObj = new zObject();
            newObj.Name = ObjName;
            newObj.index = index;
            newObj.attrib = attrib;


            newObj.width = width;
            newObj.height = height;

            switch (newObj.attrib)
            {
                case zAttrib.aImage:
                case zAttrib.aButton:
                    newObj.Resource = ResLst[index];

                    if (width == 0) newObj.width = ResLst[index].ImageData.width / ResLst[index].PageX;
                    if (height == 0) newObj.height = ResLst[index].ImageData.height / ResLst[index].PageY;
                    break;
            }

            newObj.x = x;
            newObj.y = y;
            newObj.Page = Page;
            newObj.Speed = Speed;
            newObj.rect = new Rect(newObj.x, newObj.y, newObj.width, newObj.height);

            newObj.visible = visible;


            //GroupLst으로 할때는 -1
            if (Prj != -1)
                PrjLst[Prj].Objlst.Add(newObj);

            return newObj;
        }


        /// <summary>
        /// Returns the position of the first entry whose FileName equals Name, or contains it when
        /// UseLike is set; −1 when none matches.
        /// </summary>
        public int GetResourceIndex(string Name, bool UseLike = false)
        {
            for (int i = 0; i < ResLst.Count; i++)
            {
                if (UseLike == true)
                {
                    if (ResLst[i].FileName.IndexOf(Name) != -1) return i;
                }
                else if (ResLst[i].FileName == Name) return i;
            }
            return -1;
        }

        /// <summary>
        /// Same search, returning the entry itself, or null.
        /// </summary>
        public zResource GetResource(string Name, bool UseLike = false)
        {
            for (int i = 0; i < ResLst.Count; i++)
            {
                if (UseLike == true)
                {
                    if (ResLst[i].FileName.IndexOf(Name) != -1) return ResLst[i];
                }
                else if (ResLst[i].FileName == Name) return ResLst[i];
            }
            return null;
        }

        /// <summary>
        /// First group with exactly that name, or −1.
        /// </summary>
        public int GetGroupIndex(string Name)
        {
            for (int i = 0; i < GroupLst.Count; i++)
            {
                if (GroupLst[i].Name == Name) return i;
            }
            return -1;
        }

        /// <summary>
        /// First project with exactly that name, or −1.
        /// </summary>
        public int GetProjectIndex(string Name)
        {
            for (int i = 0; i < PrjLst.Count; i++)
            {
                if (PrjLst[i].Name == Name) return i;
            }
            return -1;
        }

        /// <summary>
        /// First object in the given list with exactly that name, or −1.
        /// </summary>
        public int GetObjectIndex(List<zObject> Objlst, string Name)
        {
            for (int i = 0; i < Objlst.Count; i++)
            {
                if (Objlst[i].Name == Name) return i;
            }
            return -1;
        }

        /// <summary>
        /// First tile with exactly that name, or −1; GetTile returns the tile itself or null.
        /// </summary>
        public int GetTileIndex(string Name)
        {
            for (int i = 0; i < TileLst.Count; i++)
            {
                if (TileLst[i].Name == Name) return i;
            }
            return -1;
        }

        public zTile GetTile(string Name)
        {
            for (int i = 0; i < TileLst.Count; i++)
            {
                if (TileLst[i].Name == Name) return TileLst[i];
            }
            return null;
        }

        //*******************************
        // Group - Project 리스트 이동하기
        //*******************************
        public int GroupToProject(int GpIdx)
        {
            // The new project takes the group's own object list, not a copy. If some aGroup object
            // still names the group, DeleteAttribObject returns that user and the group stays in
            // GroupLst, yet the project is still added, so both share one list. Otherwise higher
            // aGroup indexes move down and the group is removed. Returns the new project's
            // position, which is the last.
            zProject newproj = new zProject(false);
            newproj.Name = GroupLst[GpIdx].Name;
            newproj.Objlst = GroupLst[GpIdx].Objlst;
            if (DeleteAttribObject(GpIdx, zAttrib.aGroup) == "")
            {
                GroupLst.RemoveAt(GpIdx);
            }
            PrjLst.Add(newproj);
            return PrjLst.Count - 1;
        }

        public int ProjectToGroup(int PrjIdx)
        {
            // The group takes the project's own list, and the project is removed with no reference
            // check. Projects after PrjIdx move down one, so LastProj and the positions passed to
            // onPrjDrawFinish name different projects afterward.
            zGroup newGroup = new zGroup(false);
            newGroup.Name = PrjLst[PrjIdx].Name;
            newGroup.Objlst = PrjLst[PrjIdx].Objlst;

            GroupLst.Add(newGroup);
            PrjLst.RemoveAt(PrjIdx);

            return GroupLst.Count - 1;
        }

        public int TileToGroup(int TileIdx)
        {
            // Same move for a tile, which is also removed without a reference check.
            zGroup newGroup = new zGroup(false);
            newGroup.Name = TileLst[TileIdx].Name;
            newGroup.Objlst = TileLst[TileIdx].Objlst;

            GroupLst.Add(newGroup);
            TileLst.RemoveAt(TileIdx);

            return GroupLst.Count - 1;
        }

        public int AddGroupObj(List<zObject> Objlst, int GroupIdx, string Name, string GroupName, int x, int y, int width, int height, bool visible)
        {
            // Appends an aGroup object that shows group GroupIdx, with FileName holding the
            // group's name. Width and height set only the clickable area, because drawing places
            // the group's objects by x and y without clipping them. Returns the new object's
            // position in Objlst.
            zObject newObj = new zObject();
            newObj.Name = Name;
            newObj.attrib = zAttrib.aGroup;
            newObj.index = GroupIdx;
            newObj.FileName = GroupName;
            newObj.x = x;
            newObj.y = y;
            newObj.width = width;
            newObj.height = height;
            newObj.Page = 0;
            newObj.Speed = 0;
            newObj.visible = visible;

            Objlst.Add(newObj);

            return Objlst.Count - 1;
        }



        /// <summary>
        /// Copies a block of pixels from Source into Des. It returns false without copying when the
        /// top-left or bottom-right pixel of DesPos lies outside Des. DesPos.y counts from the top
        /// and is flipped, so in a Des 128 pixels high, a block 32 pixels high at y 0 starts at row
        /// 96. SourcePos uses the texture's own bottom-up rows and should match DesPos in size,
        /// since its pixels are written as a DesPos-sized block. Both textures must be readable.
        /// </summary>
        public bool DrawOnTexture(Texture2D Des, Rect DesPos, Texture2D Source, Rect SourcePos, bool ApplyTexture = true)
        {
            Rect DesSize = new Rect(0, 0, Des.width, Des.height);

            if (DesSize.Contains(new Vector2(DesPos.x, DesPos.y)) == false) return false;
            if (DesSize.Contains(new Vector2(DesPos.x + DesPos.width - 1, DesPos.y + DesPos.height - 1)) == false) return false;

            Des.SetPixels((int)DesPos.x, Des.height - (int)DesPos.height - (int)DesPos.y, (int)DesPos.width, (int)DesPos.height,
                Source.GetPixels((int)SourcePos.x, (int)SourcePos.y, (int)SourcePos.width, (int)SourcePos.height));


            // Apply uploads the pixels to the GPU; passing false lets several copies share one
            // Apply.
            if (ApplyTexture) Des.Apply();

            return true;
        }
        /// <summary>
        /// Blends one cell of the object's texture into baseImage. SourcePos holds start and end
        /// corners rather than a size, because the blend loop runs from SourcePos.x to
        /// SourcePos.width and from SourcePos.y to SourcePos.height. For a 256×128 texture with
        /// PageX 4, PageY 2 and Page 6, the cell is 64×64 and the rect is (128, 0, 192, 64).
        /// </summary>
        public void MixTexture(ref Texture2D baseImage, Vector2 DesPos, zObject oj, bool ApplyTexture = true)
        {
            int px = oj.Page % oj.Resource.PageX * (oj.Resource.ImageData.width / oj.Resource.PageX);
            int py = (oj.Resource.PageY - 1 - oj.Page / oj.Resource.PageX) * (oj.Resource.ImageData.height / oj.Resource.PageY);

            MixTexture(ref baseImage, oj.Resource.ImageData, DesPos,
                            new Rect(px, py, px + oj.Resource.ImageData.width / oj.Resource.PageX, py + oj.Resource.ImageData.height / oj.Resource.PageY), true);

        }

        /// <summary>
        /// Picks the same cell as the in-place overload, but blends into a new texture so baseImage
        /// is left untouched.
        /// </summary>
        public Texture2D MixTexture(Texture2D baseImage, Vector2 DesPos, zObject oj)
        {
            int px = oj.Page % oj.Resource.PageX * (oj.Resource.ImageData.width / oj.Resource.PageX);
            int py = (oj.Resource.PageY - 1 - oj.Page / oj.Resource.PageX) * (oj.Resource.ImageData.height / oj.Resource.PageY);
            return MixTexture(baseImage, oj.Resource.ImageData, DesPos,
                           new Rect(px, py, px + oj.Resource.ImageData.width / oj.Resource.PageX, py + oj.Resource.ImageData.height / oj.Resource.PageY));
        }

        /// <summary>
        /// Same cell rule for a texture given with its own page grid instead of an object.
        /// </summary>
        public Texture2D MixTexture(Texture2D baseImage, Texture2D compositeImage, Vector2 DesPos, int Page, int PageX, int PageY)
        {
            int destWidth = compositeImage.width / PageX;
            int destHeight = compositeImage.height / PageY;
            int px = Page % PageX * destWidth;
            int py = (PageY - 1 - Page / PageX) * destHeight;

            return MixTexture(baseImage, compositeImage, DesPos, new Rect(px, py, px + destWidth, py + destHeight));
        }

        /// <summary>
        /// Blends the SourcePos area of compositeImage over baseImage in place, using the source
        /// alpha. SourcePos's width and height fields are end coordinates, as the callers above
        /// build them. Each channel is (1 − a) × base + a × over, and the result is fully opaque,
        /// so a red base under blue at alpha 0.25 gives (0.75, 0, 0.25, 1). Both textures must be
        /// readable.
        /// </summary>
        public void MixTexture(ref Texture2D baseImage, Texture2D compositeImage, Vector2 DesPos, Rect SourcePos, bool ApplyTexture = true)
        {
            // Texture rows start at the bottom, so a DesPos.y measured from the top is turned into
            // a row from the bottom. For example, base height 256, copied cell height 64 and
            // DesPos.y 10 give row 182.
            DesPos.y = baseImage.height - (SourcePos.height - SourcePos.y) - DesPos.y;

            for (int y = (int)SourcePos.y; y < SourcePos.height; y++)
            {
                for (int x = (int)SourcePos.x; x < SourcePos.width; x++)
                {
                    Color overColor = compositeImage.GetPixel(x, y);
                    // The destination pixel is offset from DesPos by the same amount the source
                    // pixel is offset from SourcePos's start.
                    Color baseColor = baseImage.GetPixel((int)DesPos.x + x - (int)SourcePos.x, (int)DesPos.y + y - (int)SourcePos.y);

                    float alpha = overColor.a;
                    float finalRed = (1 - alpha) * baseColor.r + alpha * overColor.r;
                    float finalGreen = (1 - alpha) * baseColor.g + alpha * overColor.g;
                    float finalBlue = (1 - alpha) * baseColor.b + alpha * overColor.b;
                    float finalAlpha = 1;

                    Color finalColor = new Color(finalRed, finalGreen, finalBlue, finalAlpha);
                    baseImage.SetPixel((int)DesPos.x + x - (int)SourcePos.x, (int)DesPos.y + y - (int)SourcePos.y, finalColor);
                }
            }
            // Until Apply runs, the blended pixels exist only in CPU memory and are not drawn.
            if (ApplyTexture) baseImage.Apply();
        }

        /// <summary>
        /// Works like the in-place blend, but baseImage is copied into a new ARGB32 texture without
        /// mipmaps and only the copy is written. Base pixels are still read from baseImage. Each
        /// call creates one new texture.
        /// </summary>
        public Texture2D MixTexture(Texture2D baseImage, Texture2D compositeImage, Vector2 DesPos, Rect SourcePos)
        {
            Texture2D texPixel = new Texture2D(baseImage.width, baseImage.height, TextureFormat.ARGB32, false);

            texPixel.SetPixels32(baseImage.GetPixels32());

            // Same top-to-bottom row flip as the in-place version.
            DesPos.y = baseImage.height - (SourcePos.height - SourcePos.y) - DesPos.y;

            for (int y = (int)SourcePos.y; y < SourcePos.height; y++)
            {
                for (int x = (int)SourcePos.x; x < SourcePos.width; x++)
                {
                    Color overColor = compositeImage.GetPixel(x, y);
                    Color baseColor = baseImage.GetPixel((int)DesPos.x + x - (int)SourcePos.x, (int)DesPos.y + y - (int)SourcePos.y);

                    float alpha = overColor.a;
                    float finalRed = (1 - alpha) * baseColor.r + alpha * overColor.r;
                    float finalGreen = (1 - alpha) * baseColor.g + alpha * overColor.g;
                    float finalBlue = (1 - alpha) * baseColor.b + alpha * overColor.b;
                    float finalAlpha = 1;

                    Color finalColor = new Color(finalRed, finalGreen, finalBlue, finalAlpha);
                    texPixel.SetPixel((int)DesPos.x + x - (int)SourcePos.x, (int)DesPos.y + y - (int)SourcePos.y, finalColor);
                }
            }
            texPixel.Apply();
            return texPixel;

        }

    }
}
