/*
 * Keeps one pointer-driven scrolling list per UI project index and draws it with Unity's
 * immediate-mode GUI. zScrollCtrl maps each project index to a zScroll and forwards drawing,
 * per-frame updates, item adds and removals to that entry, doing nothing for indexes that have
 * none. Each zScroll lays its items out in fixed-size cells, either side by side or stacked, and
 * resizes its content rectangle as items come and go. Its Update must run every frame to drive a
 * press/hold/release state machine that turns drags into scrolling, a moving release into a
 * decaying fling, and a still tap into an item click callback with cell-local coordinates. Draw
 * belongs in the OnGUI pass and paints only the cells that overlap the visible area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AlleLix
{
    
    /// <summary>
    /// Class untuk mengatur instance scroll.
    /// </summary>
    public class zScrollCtrl
    {
        /// <summary>
        /// Shared with every zScroll this controller creates, which uses it for pointer conversion,
        /// visibility checks, drawing and group deletion.
        /// </summary>
        private zInterFaceCtrl UICtrl;
        private OnScrollClick onScrollClick;
        /// <summary>
        /// At most one scroll per project index, because AddScroll uses Dictionary.Add, which
        /// throws on a repeated key.
        /// </summary>
        public Dictionary<int, zScroll> Scrolls= new Dictionary<int, zScroll>();
        /// <summary>
        /// The click callback is stored here and handed to every scroll made later by AddScroll.
        /// </summary>
        public zScrollCtrl(zInterFaceCtrl UICtrl,OnScrollClick onScrollClick)
        {
            this.UICtrl = UICtrl;
            this.onScrollClick = onScrollClick;
        }

        public zScrollCtrl(ref zInterFaceCtrl UICtrl, OnScrollClick onScrollClick)
        {
            this.UICtrl = UICtrl;
            this.onScrollClick = onScrollClick;
        }

        public void Find()
        {
            foreach (KeyValuePair<int, zScroll>s in Scrolls)
            {

            }
        }
        /// <summary>
        /// Draws only the scroll registered for PrjIdx, so it belongs in the OnGUI pass alongside
        /// the project it sits in.
        /// </summary>
        public void Draw(int PrjIdx)
        {
            zScroll s;
            if (Scrolls.TryGetValue(PrjIdx, out s))
            {
                s.Draw();
            }
        }
        /// <summary>
        /// ItemIndex is a position in that scroll's Objlst; a position outside the list makes the
        /// List indexer throw.
        /// </summary>
        public void RemoveScrollItem(int PrjIdx, int ItemIndex, bool RemoveGroup = true)
        {
            zScroll s;
            if (Scrolls.TryGetValue(PrjIdx, out s))
            {
                s.RemoveItem(ItemIndex, RemoveGroup);
            }

        }
        /// <summary>
        /// Empties the scroll first, so its group objects can be deleted from UICtrl, and only then
        /// drops the dictionary entry.
        /// </summary>
        public void RemoveScroll(int PrjIdx, bool RemoveGroup = true)
        {
            zScroll s;
            if (Scrolls.TryGetValue(PrjIdx, out s))
            {
                s.RemoveAll(RemoveGroup);                
                Scrolls.Remove(PrjIdx);
            }
        }

        /// <summary>
        /// The list is passed by ref but never reassigned here; the scroll receives what Clone
        /// returns, not the listed objects themselves.
        /// </summary>
        public void AddScrollItems(int PrjIdx, ref List<zObject> Objlst)
        {
            zScroll s;
            if (Scrolls.TryGetValue(PrjIdx, out s))
            {
                foreach (zObject r in Objlst)
                    s.AddItem(r.Clone());
                
            }
        }

        /// <summary>
        /// Unlike AddScrollItems, this stores the given object itself without cloning it.
        /// </summary>
        public void AddScrollItem(int PrjIdx, zObject Obj)
        {
            zScroll s;
            if (Scrolls.TryGetValue(PrjIdx, out s))
            {
                s.AddItem(Obj);

            }
        }

        /// <summary>
        /// A new scroll starts with no items and with its content one cell long along the scroll
        /// axis.
        /// </summary>
        public  zScroll AddScroll(int PrjIdx, Rect ClientRect, int itemwidth, int itemheight, bool Horizontal)
        {
            zScroll s = new zScroll(PrjIdx, ref UICtrl, ClientRect, itemwidth, itemheight, Horizontal, onScrollClick);
            Scrolls.Add(PrjIdx, s);
            return s;
        }

        /// <summary>
        /// Items are added only after the scroll is registered, because AddScrollItems looks it up
        /// by PrjIdx.
        /// </summary>
        public zScroll AddScroll(int PrjIdx, Rect ClientRect, int itemwidth, int itemheight, bool Horizontal,ref List<zObject> Objlst)
        {
            zScroll s = AddScroll(PrjIdx, ClientRect, itemwidth, itemheight, Horizontal);
            AddScrollItems(PrjIdx, ref Objlst);

            return s;
        }
        /// <summary>
        /// Only the scroll of UICtrl.LastProj gets an update in a given frame, so scrolls in other
        /// projects keep their state frozen.
        /// </summary>
        public void Update()
        {
            zScroll s;
            if (Scrolls.TryGetValue(UICtrl.LastProj, out s))
            {
                s.Update();
            }
        }
    }
        /// <summary>
        /// class untuk tampilkan objek zInterface dengan sistem scroll
        /// Best with it's own UI project.
        /// </summary>
        public class zScroll
        {
            /// <summary>
            /// Set once by the constructor; when false, Update and Draw return at once.
            /// </summary>
            public bool isUse;
            public List<zObject> Objlst;
            public int PrjIdx;
            /// <summary>
            /// Content size handed to GUI.BeginScrollView; only the axis that scrolls is ever set,
            /// the other stays 0.
            /// </summary>
            public Rect InLineRect = new Rect(0, 0, 0, 0);
            /// <summary>
            /// Same size as the client area but placed at the origin, because Draw opens a
            /// GUILayout area at the client position first.
            /// </summary>
            public Rect ScrollRect = new Rect(0, 0, 0, 0);
            /// <summary>
            /// Client area relative to the project: Update hit-tests the pointer against it and
            /// Draw offsets it by the project's position.
            /// </summary>
            public Rect OutLineRect;            
            private int ItemWidth;
            private int ItemHeight;
            /// <summary>
            /// Used as a moving cursor during Draw, so after a draw its x or y holds the end of the
            /// last cell rather than 0.
            /// </summary>
            public Rect ItemRect;
            public OnScrollClick onScrollClick;
            // Scroll position.
            public Vector2 scrollPos;
            // Scroll position when pointer down -  detect Click - drag
            private Vector2 scrollPosWhenDown;
            // Pointer position when pointer down - detect drag direction
            private Vector2 mousePosWhenDown;
            // Last pointer position while dragging.
            private Vector2 lastMousePos;
            // Velocity of the last drag frame.
            private Vector2 lastVelocity;
            // Click effect.
            private bool isDown = false;
            // Click - drag effect.
            private bool isDrag = false;
            // Click - drag - fling effect.
            public bool isScroll = false;
            // Don't do Click event.
            private bool skipClick = false;
            // Tipe scroll
            private bool isHorizontal = false;
            // zInterface handler
            private zInterFaceCtrl UICtrl;
            /// <summary>
            /// Pointer phase for the current frame: 0 idle, 1 just pressed, 2 held, 3 just
            /// released.
            /// </summary>
            public int TouchState = 0;
            private int LastIndex = -1;
        /// <summary>
        /// Horizontal means items sit side by side along x. InLineRect is the content size, widened
        /// as items are added.
        /// </summary>
        public zScroll(int PrjIdx,ref zInterFaceCtrl UICtrl, Rect ClientRect, int itemwidth, int itemheight, bool Horizontal,OnScrollClick onClick)
        {
            isUse = true;
            this.UICtrl = UICtrl;
            this.PrjIdx = PrjIdx;
            scrollPos = Vector2.zero;
            Objlst = new List<zObject>();
            isHorizontal = Horizontal;
            OutLineRect = ClientRect;
            ItemWidth = itemwidth;
            ItemHeight = itemheight;
            ScrollRect = ClientRect;
            ScrollRect.x = 0;
            ScrollRect.y = 0;
            if (isHorizontal)
                InLineRect.width = ItemWidth;
            else
                InLineRect.height = ItemHeight;
            onScrollClick = onClick;
            ItemRect = new Rect(0, 0, ItemWidth, ItemHeight);            
        }


            /// <summary>
            /// The object's index is read before removal, since it is later used as a position in
            /// UICtrl.GroupLst.
            /// </summary>
            public void RemoveItem(zObject oj, bool RemoveGroup = true)
            {
                // List.Remove takes out only the first matching reference; the size recalculation
                // and group deletion below run even if nothing was removed.
                int idx = oj.index;
                Objlst.Remove(oj);
                if (isHorizontal)
                    InLineRect.width = ItemWidth * Objlst.Count;
                else
                    InLineRect.height = ItemHeight * Objlst.Count;
                // The group entry is dropped from GroupLst only when DeleteAttribObject returns an
                // empty string.
                if (RemoveGroup && oj.attrib == zAttrib.aGroup)
                {
                    string s = UICtrl.DeleteAttribObject(idx, zAttrib.aGroup, false);
                    if (s == "")
                    {
                        UICtrl.GroupLst.RemoveAt(idx);
                    }
                }
            }
            /// <summary>
            /// Throws if index is outside Objlst, as the List indexer does.
            /// </summary>
            public void RemoveItem(int index, bool RemoveGroup = true)
            {
                RemoveItem(Objlst[index], RemoveGroup);        
            }
            /// <summary>
            /// Walks from the end so the remaining positions stay valid while items are removed;
            /// afterwards the content length along the scroll axis is 0.
            /// </summary>
            public void RemoveAll(bool RemoveGroup = true)
            {
                int l = Objlst.Count;
                while (l > 0)
                {
                    l--;
                    RemoveItem(Objlst[l], RemoveGroup);
                }
            }
            /// <summary>
            /// Content length is item size times count, e.g. 4 items of height 60 give a vertical
            /// content height of 240.
            /// </summary>
            public void AddItem(zObject oj)
            {
                Objlst.Add(oj);
                if (isHorizontal)
                    InLineRect.width = ItemWidth * Objlst.Count;
                else
                    InLineRect.height = ItemHeight * Objlst.Count;
            }
            /// <summary>
            /// Must run every frame: press, hold and release are each detected for a single frame,
            /// and the fling decays per frame.
            /// </summary>
            public void Update()
            {

                // Update every frame.

                if (!isUse) return;
                // Hidden projects neither scroll nor report clicks.
                if (!UICtrl.PrjLst[PrjIdx].visible) return;
                Vector2 mouse;
                float _mouseposX = Input.mousePosition.x;
                float _mouseposY = Input.mousePosition.y;
                // The raw Unity pointer position is converted by UICtrl before it is compared with
                // OutLineRect; the converted values are reused for the hit test below.
                UICtrl.GetMouseUIPos(ref _mouseposX, ref _mouseposY);
                mouse.x = _mouseposX;
                mouse.y = _mouseposY;
                // Outside the client area nothing runs, so TouchState does not advance and any
                // fling pauses until the pointer returns.
                if (!OutLineRect.Contains(mouse))
                    return;
                // Released and pressed phases last one frame: 3 falls back to 0 and 1 moves to 2
                // before the new input is read, which then overrides them.
                if (TouchState==3)
                    TouchState = 0;
                if (TouchState == 1)
                    TouchState = 2;
                if (TouchState == 0&&Input.GetMouseButton(0))
                    TouchState = 1;
                    else
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            TouchState = 3;
                        }
                        else if (Input.GetMouseButtonDown(0))
                            {
                                TouchState = 1;
                            }
                            else if (Input.GetMouseButton(0))
                            {
                                TouchState = 2;
                            }
                            else TouchState = 0;
                        }
                // A release only becomes a click when no fling is running and the press never
                // moved past the drag threshold.
                if (TouchState == 3)
                {
                    // A release while another project was last active clears scroll state and
                    // reports nothing.
                    if (UICtrl.LastProj!=PrjIdx)
                    {
                        isScroll = false;
                        lastVelocity = Vector2.zero;
                        skipClick = false;
                        return;
                    }
                    // Mouse click on this scroll
                    if (!isScroll)
                    {
                        if (!skipClick)
                        {
                            int itemIdx;
                            if (isHorizontal)
                            {
                                // In a horizontal list items are laid out left to right, so the hit
                                // test uses x. With scrollPos.x 150, pointer 70 past the left edge
                                // and width 100, the item is 2 and the local x is 20.
                                itemIdx = (int)((scrollPos.x + _mouseposX - OutLineRect.x) / ItemRect.width);
                                _mouseposX=((scrollPos.x + _mouseposX - OutLineRect.x) % ItemRect.width);
                                _mouseposY = _mouseposY - OutLineRect.y;
                            }
                            else
                            {
                                // A vertical list stacks items top to bottom, so the hit test
                                // uses y. With scrollPos.y 90, pointer 40 below the top and height
                                // 60, the item is 2 and the local y is 10.
                                itemIdx = (int)((scrollPos.y + _mouseposY - OutLineRect.y) / ItemRect.height);
                                _mouseposX = _mouseposX - OutLineRect.x;
                                _mouseposY=((scrollPos.y + _mouseposY - OutLineRect.y) % ItemRect.height);

                            }
                            // x and y are relative to the clicked cell. The index is not compared
                            // with Objlst.Count.
                            onScrollClick(PrjIdx, itemIdx, (int)_mouseposX, (int)_mouseposY);
                            // Tells UICtrl that this mouse-up was taken as a scroll item click.
                            UICtrl.isMouseUpScroll = true;
                            return;
                        }

                    }
                }
                else
                    if (TouchState == 1)
                    {
                        // A new press stops a running fling and records the start positions that
                        // the held phase measures against.
                        isScroll = false;
                        // Cancel scrolling.
                        lastVelocity = Vector2.zero;
                        isDown = true;
                        skipClick = false;
                        mousePosWhenDown = mouse;
                        lastMousePos = mouse;
                        scrollPosWhenDown = scrollPos;
                        if (isHorizontal)
                        {
                            // LastIndex uses the same hit test as the click, based on the position
                            // at press time.
                            LastIndex = (int)((scrollPos.x + _mouseposX - OutLineRect.x) / ItemRect.width);
                        }
                        else
                        {
                            LastIndex = (int)((scrollPos.y + _mouseposY - OutLineRect.y) / ItemRect.height);
                        }
                        return;
                    }
                    else
                        if (TouchState == 2)
                        {
                        if (!isDown)
                        {

                            return;
                        }
                        // The content follows the pointer: dragging up by 30 raises the vertical
                        // scrollPos by 30 from its value at the press.
                        Vector2 drag = mouse - mousePosWhenDown;
                            if (isHorizontal)
                        {
                            scrollPos.x = scrollPosWhenDown.x - drag.x;
                           
                        }
                            else
                        {
                            scrollPos.y = scrollPosWhenDown.y - drag.y;

                        }

                            // Moving more than 5 units on either axis turns the press into a drag
                            // and rules out a click on release.
                            if (Mathf.Abs(drag.x) > 5 || Mathf.Abs(drag.y) > 5)
                            {
                                isDrag = true;
                            skipClick = true;
                        }
                            // deltaTime is floored at 0.00001 so the velocity division never
                            // divides by zero.
                            float minDt = 0.00001f;
                            float dt = (Time.deltaTime > minDt) ? Time.deltaTime : minDt;
                            // Velocity is this frame's pointer movement per second, e.g. 10 units
                            // in a 0.02 s frame gives 500; the last value becomes the fling speed.
                            lastVelocity = (mouse - lastMousePos) / dt;
                            lastMousePos = mouse;
                        return;

                    }

                // Reached in the idle frame after a release: a release that followed a drag starts
                // the fling, while one without a drag leaves the scroll still.
                if (isDown)
                {
                    // Click event.
                    if (isDrag)
                    {
                        isScroll = true;
                    }

                    isDown = false;
                    isDrag = false;
                }
                // With no fling running there is nothing more to do this frame.
                if (!isScroll) return;

                // Do fling effect.
                float r = 0.5f;
                // Speed falls by 2500 units per second, and the position moves at half the last
                // drag speed against its sign. With a speed of 1000 and 0.02 s frames, the first
                // frame moves 10 and leaves 950, so the fling ends after 20 frames.
                float friction = Time.deltaTime * 2500;
                if (isHorizontal)
                {
                    scrollPos.x -= r * lastVelocity.x * Time.deltaTime;
                    // Speed is moved toward zero and clamped at zero so it never flips sign; a
                    // speed already at zero is pushed up by friction and clamped back to zero.
                    if (lastVelocity.x > 0)
                    {
                        lastVelocity.x -= friction;
                        if (lastVelocity.x < 0)
                        {
                            lastVelocity.x = 0;
                        }
                    }
                    else
                    {
                        lastVelocity.x += friction;
                        if (lastVelocity.x > 0)
                        {
                            lastVelocity.x = 0;
                        }
                    }
                }
                else
                {
                        scrollPos.y -= r * lastVelocity.y * Time.deltaTime;
                    if (lastVelocity.y > 0)
                    {
                        lastVelocity.y -= friction;
                        if (lastVelocity.y < 0)
                        {
                            lastVelocity.y = 0;
                        }
                    }
                    else
                    {
                        lastVelocity.y += friction;
                        if (lastVelocity.y > 0)
                        {
                            lastVelocity.y = 0;
                        }
                    }
                }
                

                // Check if stop scrolling.
                if ((isHorizontal ? lastVelocity.x : lastVelocity.y) == 0)
                {
                    // Once the speed on the scroll axis reaches zero, the fling ends and clicks
                    // are allowed again.
                    isScroll = false;
                    skipClick = false;
                }
            

        }
            /// <summary>
            /// Action Draw dengan Unity UI framework
            /// </summary>
            public void Draw()
            {
                // Same guards as Update, so an unused or hidden scroll draws nothing.
                if (!isUse) return;
                if (!UICtrl.PrjLst[PrjIdx].visible) return;
                // The area sits at the client rectangle plus the project's position; the scroll
                // view inside it is laid out from the area's own origin.
                GUILayout.BeginArea(new Rect(OutLineRect.x+UICtrl.PrjLst[PrjIdx].x, OutLineRect.y+UICtrl.PrjLst[PrjIdx].y, OutLineRect.width, OutLineRect.height));
                // BeginScrollView returns the position after the GUI's own scroll handling, which
                // overwrites scrollPos, so drag and GUI scrolling share one value.
                scrollPos = GUI.BeginScrollView(ScrollRect, scrollPos, InLineRect);
                if (isHorizontal)
                {
                ItemRect.x = 0;
                ItemRect.y = 0;                    
                    foreach (zObject oj in Objlst)
                    {
                    // A cell is drawn only if it overlaps the visible strip. With width 100,
                    // scrollPos.x 150 and area width 300, the cell at 100 to 200 and the cell at
                    // 400 are drawn, while the cell at 500 is skipped.
                    if (ItemRect.x  + ItemRect.width - scrollPos.x > 0 && ItemRect.x - scrollPos.x < OutLineRect.width)
                    {
                        UICtrl.DrawObject(oj, ItemRect.x, ItemRect.y);
                        
                    }

                    // The cursor advances for every item, drawn or not, so each item keeps its
                    // fixed cell position.
                    ItemRect.x += ItemRect.width;

                }

            }
            else
            {
                ItemRect.x = 0;
                ItemRect.y = 0;
                    foreach (zObject oj in Objlst)
                    {
                        // Same visibility test on the vertical axis, using the area height and
                        // scrollPos.y.
                        if (ItemRect.y + ItemRect.height - scrollPos.y > 0 && ItemRect.y - scrollPos.y < OutLineRect.height)
                        {
                            UICtrl.DrawObject(oj, ItemRect.x, ItemRect.y);

                        }

                        ItemRect.y += ItemRect.height;

                }

            }

                // Closes the scroll view and the area in reverse order of opening, as GUI and
                // GUILayout require.
                GUI.EndScrollView();
                GUILayout.EndArea();

            }

        }
}
