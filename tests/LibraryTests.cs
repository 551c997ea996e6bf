using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using AlleLix;
using UnityEngine;
using Xunit;

// The UI library and the helper classes called directly, as a screen would, on a fresh engine.
public class LibraryTests
{
	/// <summary>
	/// Filled by the callback that Fresh gives the control. xUnit makes a new instance for each
	/// test, so the list starts empty every time.
	/// </summary>
	readonly List<string> clicks = new List<string>();

	// A caller's screen: hit test and scroll input each frame, the layout drawn in OnGUI.
	class Panel : MonoBehaviour
	{
		public zInterFaceCtrl UI;
		/// <summary>
		/// Runs the pointer hit test before UI.Update every frame and throws away the project and
		/// object it finds.
		/// </summary>
		void Update() { int p, o; UI.GetObjectFromPosition(out p, out o); UI.Update(); }
		void OnGUI() { GUI.skin = (GUISkin)Resources.Load("GUI/Notice", typeof(GUISkin)); UI.DrawAllObject(); }
	}

	/// <summary>
	/// Registers the empty Library scene again and starts it through Game.Start, so prefs, storage
	/// folder and device id are new each time. The control is built for a 640x960 layout, and a
	/// layout name, if given, is loaded by name.
	/// </summary>
	zInterFaceCtrl Fresh(string layout = null)
	{
		EngineHost.RegisterScene("Library", () => { });
		Game.Start("Library");
		GUI.skin = (GUISkin)Resources.Load("GUI/Notice", typeof(GUISkin));
		zInterFaceCtrl ui = new zInterFaceCtrl(new Vector2(640, 960), null, (p, i, x, y) => clicks.Add(p + " " + i + " " + x + " " + y));
		if (layout != null) ui.LoadXML(layout);
		return ui;
	}

	/// <summary>
	/// The folder of this run's PlayerPrefs.txt. It is a new temp folder on each Game.Start, so
	/// saved layouts never meet files from another test.
	/// </summary>
	static string Dir => Path.GetDirectoryName(EngineHost.PrefsPath);

	/// <summary>
	/// Joins the name of each item with single spaces. An empty sequence gives an empty string.
	/// </summary>
	static string Names<T>(IEnumerable<T> items, System.Func<T, string> name) => string.Join(" ", items.Select(name));

	/// <summary>
	/// Flattens every object field that a save and load must keep into one comparable string. The
	/// colour is reduced to its alpha and red bytes, and a missing Resource gives an empty part
	/// through ?. and string.Join.
	/// </summary>
	static string Dump(zObject o) => string.Join(",", o.Name, o.visible, o.attrib, o.Page, o.Speed, o.rect, o.FileName, o.SubDir, o.index,
		((Color32)o.color).a, ((Color32)o.color).r, o.TxtAnchor, o.Resource?.FileName, o.Scale, o.RotOffect, o.RotAngle);

	/// <summary>
	/// One line per list: resources, packs, groups, projects, tiles, fonts and texts. Fields inside
	/// an entry are run together with no separator, so any changed field changes the string. For
	/// resources only whether ImageData is present is kept, not its pixels.
	/// </summary>
	static string Dump(zInterFaceCtrl ui) => string.Join("\n",
		Names(ui.ResLst, r => r.SubDir + r.FileName + r.PageX + r.PageY + r.PageCount + r.PageWidth + r.PageHeight + (r.ImageData != null)),
		Names(ui.PackLst, p => p.Name + string.Join(",", p.indexes) + p.ImageDatas.Count),
		Names(ui.GroupLst, g => g.Name + g.Width + "x" + g.Height + Names(g.Objlst, Dump)),
		Names(ui.PrjLst, p => p.Name + p.visible + Names(p.Objlst, Dump)),
		Names(ui.TileLst, t => t.Name + t.StartPosX + t.StartPosY + t.Width + t.Height + Names(t.Objlst, Dump)),
		Names(ui.FontLst, f => f), Names(ui.TextLst, t => t.FontIdx + t.Text + t.Size + t.Align));

	/// <summary>
	/// SetPixels without a rectangle needs exactly w*h colours, hence the repeat count.
	/// </summary>
	static Texture2D Fill(int w, int h, Color c)
	{
		Texture2D t = new Texture2D(w, h);
		t.SetPixels(Enumerable.Repeat(c, w * h).ToArray());
		return t;
	}

	// Every layout of the Resources folder, and one with a pack, a tile, text tables and an object at a fractional place added, saved and read back as it was;
	// a reload that reuses the textures keeps them alive.
	[Fact]
	public void LayoutsAndTextTablesRoundTrip()
	{
		// Every layout XML directly in the Resources folder (not subfolders), by file name without
		// extension. Each is loaded fresh, saved, reloaded and dumped again.
		foreach (string layout in Directory.GetFiles(EngineHost.ResourcesPath, "*.xml").Select(Path.GetFileNameWithoutExtension))
		{
			zInterFaceCtrl each = Fresh(layout), comma = null;
			string loaded = Dump(each);
			Assert.Equal(loaded, Dump(SavedAndLoaded(each, layout)));
			// A device with a decimal comma reads the layout and writes it back with the same numbers.
			Game.InCulture("de-DE", () => comma = SavedAndLoaded(Fresh(layout), layout));
			Assert.Equal(loaded, Dump(comma));
		}
		zInterFaceCtrl ui = Fresh("Present");
		ui.LoadXML("Present", ui.ResLst.ToList());
		// The frame lets any Destroy from the reload take effect before the texture is checked, as
		// Unity defers destruction to the end of the frame.
		EngineHost.Step();
		Assert.True(ui.ResLst[0].ImageData);
		zImagePack pack = new zImagePack { Name = "Icons" };
		pack.indexes.Add(0);
		pack.ImageDatas.Add(ui.ResLst[0].ImageData);
		ui.PackLst.Add(pack);
		zTile tile = new zTile { Name = "Floor", StartPosX = 2, StartPosY = 1 };
		tile.Objlst.Add(ui.CreateObject(-1, "stone", 0, zAttrib.aImage, 5, 6, 30, 40));
		ui.TileLst.Add(tile);
		ui.FontLst.AddRange(new[] { "font0", "font1" });
		ui.TextLst.Add(new zText(1, "Hello", 20, TextAnchor.MiddleLeft));
		ui.TextLst.Add(new zText(0, "Far away", 12, TextAnchor.MiddleRight));
		// A value with four decimals that is compared exactly after the reload, so writing the
		// layout must not round it.
		ui.PrjLst[1].Objlst[0].x = 332.6375f;
		string before = Dump(ui);
		zInterFaceCtrl back = SavedAndLoaded(ui, "layout");
		Assert.Equal(before, Dump(back));
		Assert.Equal(332.6375f, back.PrjLst[1].Objlst[0].x);
		// The 4 projects and the alpha of 160 come from the Present layout itself, read back
		// through the save.
		Assert.Equal(4, back.PrjLst.Count);
		Assert.Equal(160, ((Color32)back.PrjLst[3].Objlst[0].color).a);
	}

	/// <summary>
	/// Writes the layout to name.xml and its English text table to name_txt.xml in the run's
	/// folder. It then loads both into a new control that has no callback, passing the path without
	/// extension.
	/// </summary>
	static zInterFaceCtrl SavedAndLoaded(zInterFaceCtrl ui, string name)
	{
		string file = Path.Combine(Dir, name);
		ui.SaveXML("", file + ".xml");
		ui.SaveXMLForText("English", file + "_txt.xml");
		zInterFaceCtrl back = new zInterFaceCtrl(new Vector2(640, 960), null, null);
		back.LoadXML(file);
		back.LoadXMLForText(file);
		return back;
	}

	// Projects back to front, hidden and unclickable objects skipped, groups, tiles, edit mode; the pointer mapped through the zoom.
	[Fact]
	public void HitTestsFindTheTopObject()
	{
		zInterFaceCtrl ui = Fresh();
		int res = ui.AddResource("ImageRes/ui", "present", 4, 4);
		// Projects 0 Back, 1 Front and 2 Hidden. Hidden is not visible, so its full-screen cover
		// button must never be found.
		foreach (string n in new[] { "Back", "Front", "Hidden" }) ui.PrjLst.Add(new zProject { Name = n, visible = n != "Hidden" });
		ui.CreateObject(0, "bg", res, zAttrib.aImage, 0, 0, 640, 960);
		ui.CreateObject(0, "edName", 0, zAttrib.aEdit, 100, 700, 200, 50);
		ui.CreateObject(1, "ok", res, zAttrib.aButton, 100, 100, 100, 50);
		ui.CreateObject(1, "label", 0, zAttrib.aText, 100, 100, 100, 50);
		ui.CreateObject(1, "shadow", res, zAttrib.aImage, 300, 100, 100, 50, false);
		ui.CreateObject(2, "cover", res, zAttrib.aButton, 0, 0, 640, 960);
		zGroup g = new zGroup { Name = "Row" };
		g.Objlst.Add(ui.CreateObject(-1, "icon", res, zAttrib.aImage, 0, 0, 10, 10));
		g.Objlst.Add(ui.CreateObject(-1, "buy", res, zAttrib.aButton, 20, 20, 50, 50));
		ui.GroupLst.Add(g);
		int grp = ui.AddGroupObj(ui.PrjLst[1].Objlst, 0, "row", "Row", 400, 400, 200, 200, true);
		int pj, oj;
		// (150,120) lies in ok, label and the hidden cover. Cover's project is hidden and label is
		// text, so ok, object 0 of project 1, is expected.
		Assert.True(ui.GetObjectFromPosition(150, 120, out pj, out oj));
		Assert.Equal("1 0", pj + " " + oj);
		// (350,120) lies in shadow, which was created invisible, so the hit falls through to bg,
		// object 0 of Back.
		Assert.True(ui.GetObjectFromPosition(350, 120, out pj, out oj));
		Assert.Equal("0 0", pj + " " + oj);
		// (430,430) is (30,30) inside the row's 200x200 area. There it lies within buy
		// (20,20,50,50) and not icon (0,0,10,10), so LastGroupObj is buy's index 1.
		Assert.True(ui.GetObjectFromPosition(430, 430, out pj, out oj));
		Assert.Equal("1 " + grp + " 1", pj + " " + oj + " " + ui.LastGroupObj);
		Assert.True(ui.GetObjectFromPosition(150, 720, out pj, out oj));
		Assert.True(ui.isEditMode);
		// Marking the one shared resource unclickable makes both bg and ok unreachable, while the
		// edit mode set by the last hit stays on.
		ui.NonClickResIndex.Add(res);
		Assert.False(ui.GetObjectFromPosition(350, 120, out pj, out oj));
		Assert.True(ui.isEditMode);
		// The attribute argument limits what may be hit. With aEdit nothing is found at ok; with
		// aButton ok is found although its resource is now unclickable, and edit mode goes off.
		Assert.False(ui.GetObjectFromPosition(150, 120, out pj, out oj, false, zAttrib.aEdit));
		Assert.True(ui.GetObjectFromPosition(150, 120, out pj, out oj, false, zAttrib.aButton));
		Assert.False(ui.isEditMode);

		// Tile hits are relative to the tile's own objects. (25,25) is in buy, giving index 1,
		// while (15,15) lies between icon and buy and finds nothing.
		ui.TileLst.Add(new zTile { Name = "T", Objlst = g.Objlst });
		Assert.True(ui.GetObjectFromPositionForTiles(25, 25, 0, out oj));
		Assert.Equal(1, oj);
		Assert.False(ui.GetObjectFromPositionForTiles(15, 15, 0, out oj));

		// Zoomed 2x about (100, 50): layout (150, 120) is screen (200, 190).
		ui.ScreenZoom(new Vector2(100, 50), new Vector3(2, 2, 1));
		// Zoom about a centre c by factor 2 moves the layout by c - 2c: (100,50) gives (-100,-50).
		// Layout (150,120) then maps to (300-100, 240-50) = (200,190).
		Assert.Equal(new Vector2(-100, -50), ui.MovePos);
		ui.DrawAllObject();
		// Pointer y counts from the bottom of the 960-high screen, so screen y 190 is passed as
		// 960-190.
		EngineHost.PointerDown(200, 960 - 190);
		EngineHost.Step();
		Assert.True(ui.GetObjectFromPosition(out pj, out oj));
		Assert.Equal("1 0", pj + " " + oj);
		EngineHost.PointerUp();
		EngineHost.Step();
		// Once the pointer is released, the default call finds nothing. Passing false still hits,
		// unless isMouseUpScroll is set.
		Assert.False(ui.GetObjectFromPosition(out pj, out oj));
		Assert.True(ui.GetObjectFromPosition(out pj, out oj, false));
		ui.isMouseUpScroll = true;
		Assert.False(ui.GetObjectFromPosition(out pj, out oj, false));
	}

	// Digit objects: right aligned with thousands commas, leading zeros hidden, centred; values that do not fit change nothing.
	[Fact]
	public void NumberObjectsShowValues()
	{
		zInterFaceCtrl ui = Fresh();
		// The comma resource has 11 cells and digits has 10. The checks below show page 10 used as
		// the thousands comma.
		int comma = ui.AddResource("ImageRes/ui", "present", 11, 1), digits = ui.AddResource("ImageRes/ui", "present", 10, 1);
		for (int p = 0; p < 3; p++)
		{
			ui.PrjLst.Add(new zProject { Name = "N" + p, visible = true });
			// Each project holds eight 20-wide cells, d0 to d7, at x = 100 + 20i.
			for (int i = 0; i < 8; i++) ui.CreateObject(p, "d" + i, p == 0 ? comma : digits, zAttrib.aImage, 100 + 20 * i, 0, 20, 30);
		}
		// Lists the first n cells of a project: the page for a visible cell, "-" for a hidden one.
		System.Func<int, int, string> show = (p, n) => Names(ui.PrjLst[p].Objlst.Take(n), o => o.visible ? o.Page.ToString() : "-");
		// 12345 becomes "12,345", which needs six cells, right aligned in eight. d0 and d1 are
		// hidden and d4 shows page 10.
		ui.SetNumberObjEx(0, 0, 12345, 8);
		Assert.Equal("- - 1 2 10 3 4 5", show(0, 8));
		// 123456789 with commas needs 11 cells, more than 8, so the cells keep showing 12,345.
		ui.SetNumberObjEx(0, 0, 123456789, 8);
		Assert.Equal("- - 1 2 10 3 4 5", show(0, 8));
		ui.SetNumberObj(1, 0, 42, 1000);
		Assert.Equal("- - 4 2", show(1, 4));
		// A negative value leaves 42 in place, while 10000 below replaces it with a single 0.
		ui.SetNumberObj(1, 0, -5, 1000);
		Assert.Equal("- - 4 2", show(1, 4));
		ui.SetNumberObj(1, 0, 10000, 1000);
		Assert.Equal("- - - 0", show(1, 4));
		// Five cells starting at x 100 with width 20 span 100 to 200, centre 150. Two 20-wide
		// digits centred there sit at 130 and 150, in the last two cells.
		ui.SetNumberCenter(2, 0, 42, 5, 20);
		Assert.Equal("- - - 4 2", show(2, 5));
		Assert.Equal("130 150", Names(ui.PrjLst[2].Objlst.Skip(3).Take(2), o => o.x.ToString()));
		// 123456 has six digits for five cells, so 42 stays.
		ui.SetNumberCenter(2, 0, 123456, 5, 20);
		Assert.Equal("- - - 4 2", show(2, 5));
		// With width 10 and four cells the span is 100 to 140, centre 120. A single 10-wide digit
		// centred there starts at 115.
		ui.SetNumberCenter(ui.PrjLst[2].Objlst, 0, 7, 4, 10);
		Assert.Equal("- - - 7", show(2, 4));
		Assert.Equal(115, ui.PrjLst[2].Objlst[3].x);
	}

	[Fact]
	public void SwapsAndMovesReorder()
	{
		zInterFaceCtrl ui = Fresh();
		foreach (string n in new[] { "A", "B", "C", "D" }) ui.PrjLst.Add(new zProject { Name = n });
		// Swap 0 and 3 gives D B C A. Swapping an index with itself or with one past the end is
		// refused. Move 0 to 2 takes D out (B C A) and inserts it at 2, giving B C D A.
		Assert.True(ui.Prj_Swap(0, 3));
		Assert.False(ui.Prj_Swap(1, 1));
		Assert.False(ui.Prj_Swap(0, 4));
		Assert.True(ui.Prj_Move(0, 2));
		Assert.False(ui.Prj_Move(0, 4));
		Assert.Equal("B C D A", Names(ui.PrjLst, p => p.Name));
		foreach (string n in new[] { "T0", "T1", "T2" }) ui.TileLst.Add(new zTile { Name = n });
		// Moving T2 to the front gives T2 T0 T1. A move onto the same place is refused.
		Assert.True(ui.Tile_Move(2, 0));
		Assert.False(ui.Tile_Move(1, 1));
		Assert.Equal("T2 T0 T1", Names(ui.TileLst, t => t.Name));
		ui.GroupLst.Add(new zGroup());
		foreach (string n in new[] { "a", "b", "c" })
			foreach (List<zObject> list in new[] { ui.GroupLst[0].Objlst, ui.PrjLst[0].Objlst, ui.TileLst[0].Objlst }) list.Add(new zObject { Name = n });
		// The last argument picks the list: 0 the group, 1 the project, 2 the tile. Each starts as
		// a b c, so the three swaps give c b a, b a c and a c b.
		Assert.True(ui.Obj_Swap(0, 0, 2, 0));
		Assert.True(ui.Obj_Swap(0, 0, 1, 1));
		Assert.True(ui.Obj_Swap(0, 1, 2, 2));
		for (int tab = 0; tab < 3; tab++)
			Assert.False(ui.Obj_Swap(0, 1, 1, tab) || ui.Obj_Swap(0, 0, 3, tab) || ui.Obj_Swap(0, -1, 0, tab));
		Assert.Equal("c b a|b a c|a c b", Names(ui.GroupLst[0].Objlst, o => o.Name) + "|" + Names(ui.PrjLst[0].Objlst, o => o.Name) + "|" + Names(ui.TileLst[0].Objlst, o => o.Name));
	}

	// Deletes are refused while something refers to the entry; afterwards higher indexes move down.
	[Fact]
	public void DeletesRefuseAndRenumber()
	{
		zInterFaceCtrl ui = Fresh();
		// Resources 0, 1 and 2. img0 uses 0, the pack uses 1, and btn2, gimg and timg use 2.
		// txt2's index refers to the text table, not to a resource.
		for (int i = 0; i < 3; i++) ui.AddResource("ImageRes/ui", "present");
		ui.PrjLst.Add(new zProject { Name = "P" });
		ui.CreateObject(0, "img0", 0);
		ui.CreateObject(0, "btn2", 2, zAttrib.aButton);
		ui.CreateObject(0, "txt2", 2, zAttrib.aText);
		ui.GroupLst.Add(new zGroup { Name = "G0" });
		ui.GroupLst.Add(new zGroup { Name = "G1" });
		ui.GroupLst[1].Objlst.Add(ui.CreateObject(-1, "gimg", 2));
		ui.AddGroupObj(ui.PrjLst[0].Objlst, 1, "row", "G1", 0, 0, 10, 10, true);
		ui.TileLst.Add(new zTile { Name = "T" });
		ui.TileLst[0].Objlst.Add(ui.CreateObject(-1, "timg", 2));
		zImagePack pack = new zImagePack { Name = "Pk" };
		pack.indexes.Add(1);
		ui.PackLst.Add(pack);
		string log;
		// Refused while img0 uses resource 0. The log names the project and the object.
		Assert.False(ui.Resource_Delele(0, out log));
		Assert.Equal("PrjLst:P-img0", log);
		Assert.False(ui.Resource_Delele(1, out log));
		Assert.Equal("zImagePack > Pk", log);
		ui.PrjLst[0].Objlst.RemoveAt(0);
		// With img0 gone, resource 0 is deleted. Resource indexes above it drop by one: btn2, gimg
		// and timg go from 2 to 1 and the pack from 1 to 0. txt2's text index stays 2.
		Assert.True(ui.Resource_Delele(0, out log));
		Assert.Equal(2, ui.ResLst.Count);
		Assert.Equal("1 2 1 1 0", string.Join(" ", ui.PrjLst[0].Objlst[0].index, ui.PrjLst[0].Objlst[1].index,
			ui.GroupLst[1].Objlst[0].index, ui.TileLst[0].Objlst[0].index, pack.indexes[0]));

		ui.FontLst.AddRange(new[] { "f0", "f1", "f2" });
		// Texts t0, t1 and t2 use fonts 2, 0 and 2.
		foreach (int f in new[] { 2, 0, 2 }) ui.TextLst.Add(new zText(f, "t" + ui.TextLst.Count, 10, TextAnchor.MiddleCenter));
		Assert.False(ui.Font_Delete(0, out log));
		Assert.Equal("t1", log);
		// Font 1 is unused and goes, so font 2 becomes 1: FontIdx 2,0,2 turns into 1,0,1.
		Assert.True(ui.Font_Delete(1, out log));
		Assert.Equal("f0 f2|1 0 1", Names(ui.FontLst, f => f) + "|" + Names(ui.TextLst, t => t.FontIdx.ToString()));
		// Refused while txt2 shows text 2. Deleting text 0 afterwards lowers txt2's index from 2
		// to 1.
		Assert.False(ui.Text_Delete(2, out log));
		Assert.Equal("P  -   txt2", log);
		Assert.True(ui.Text_Delete(0, out log));
		Assert.Equal("t1 t2", Names(ui.TextLst, t => t.Text));
		Assert.Equal(1, ui.PrjLst[0].Objlst[1].index);

		int row = ui.GetObjectIndex(ui.PrjLst[0].Objlst, "row");
		ui.ScrollCtr.AddScroll(0, new Rect(0, 0, 100, 100), 100, 10, false);
		ui.ScrollCtr.AddScrollItem(0, ui.PrjLst[0].Objlst[row].Clone());
		// With true the call only reports references: group 1 is used by row, group 0 by nothing,
		// and row keeps index 1. Without the flag, deleting group 0 moves row and its copy in the
		// scroll list from 1 to 0.
		Assert.Equal("PrjLst:P-row", ui.DeleteAttribObject(1, zAttrib.aGroup, true));
		Assert.Equal("", ui.DeleteAttribObject(0, zAttrib.aGroup, true));
		Assert.Equal(1, ui.PrjLst[0].Objlst[row].index);
		Assert.Equal("", ui.DeleteAttribObject(0, zAttrib.aGroup));
		Assert.Equal(0, ui.PrjLst[0].Objlst[row].index);
		Assert.Equal(0, ui.ScrollCtr.Scrolls[0].Objlst[0].index);
	}

	// Groups, projects and tiles turned into one another, objects and resources added, resource names matched exactly or by prefix.
	[Fact]
	public void ListsConvertAndLookUp()
	{
		zInterFaceCtrl ui = Fresh("Present");
		// FindResource needs the exact name. GetResourceIndex matches the prefix "pres" only when
		// asked to, otherwise it gives -1.
		Assert.Equal("0 -1 0 -1", string.Join(" ", ui.FindResource("present"), ui.FindResource("pres"), ui.GetResourceIndex("pres", true), ui.GetResourceIndex("pres")));
		// A 4x4 sheet gives 16 pages, each a quarter of the texture's width.
		Assert.Equal(1, ui.AddResource("ImageRes/ui", "loading", 4, 4));
		Assert.Equal(16, ui.ResLst[1].PageCount);
		Assert.Equal(ui.ResLst[1].ImageData.width / 4, ui.ResLst[1].PageWidth);
		Assert.Equal(-1, ui.AddResource("ImageRes/ui", "missing"));
		// false loads the file from the storage folder rather than Resources. An 8x4 texture split
		// 2x2 gives 4x2 cells, which is the size an object takes when none is given.
		zUtil.SaveTextureFile(zUtil.GetStoragePath() + "pic.png", new Texture2D(8, 4));
		Assert.Equal(2, ui.AddResource("", "pic.png", 2, 2, false));
		// A storage file that does not exist gives -1.
		Assert.Equal(-1, ui.AddResource("", "none.png", 1, 1, false));
		zObject pic = ui.CreateObject(3, "pic", 2, zAttrib.aImage, 10, 20);
		Assert.Equal(new Rect(10, 20, 4, 2), pic.rect);
		Assert.Equal(new Rect(0, 0, ui.ResLst[0].ImageData.width / 4, ui.ResLst[0].ImageData.height / 4), ui.CreateObject(-1, "cell", 0).rect);

		Assert.Equal(0, ui.AddGroupObj(ui.PrjLst[2].Objlst, 0, "row", "ScrollItem", 0, 0, 560, 90, true));
		Assert.Equal("aGroup ScrollItem", ui.PrjLst[2].Objlst[0].attrib + " " + ui.PrjLst[2].Objlst[0].FileName);
		// The group becomes project 4 and still stays in GroupLst, its object list shared with the
		// project. ProjectToGroup(4) adds group 1, named after it, and takes the project out
		// again, leaving four projects.
		Assert.Equal(4, ui.GroupToProject(0));
		Assert.Single(ui.GroupLst);
		Assert.Same(ui.GroupLst[0].Objlst, ui.PrjLst[4].Objlst);
		Assert.Equal(1, ui.ProjectToGroup(4));
		Assert.Equal("ScrollItem", ui.GroupLst[1].Name);
		Assert.Equal(4, ui.PrjLst.Count);
		ui.PrjLst[2].Objlst.Clear();
		// After row is removed from project 2, the same conversion leaves a single group where
		// there were two.
		Assert.Equal(4, ui.GroupToProject(0));
		Assert.Single(ui.GroupLst);
		ui.TileLst.Add(new zTile { Name = "T" });
		// The tile becomes group 1 named T and can no longer be found as a tile.
		Assert.Equal(1, ui.TileToGroup(0));
		Assert.Equal(-1, ui.GetTileIndex("T"));
		Assert.Equal("T", ui.GroupLst[1].Name);
	}

	// Copies and blends on real pixels; rows are given from the top and stored from the bottom; a copy that leaves the destination is refused.
	[Fact]
	public void TexturesAreDrawnOnAndMixed()
	{
		zInterFaceCtrl ui = Fresh();
		Texture2D des = Fill(8, 8, Color.red);
		// Rows of the rectangle count from the top, so top rows 1 to 4 of an 8-high texture are
		// stored rows 6 to 3. Blue covers x 2 to 5 there; (2,7) is top row 0, and columns 1 and 6
		// lie outside.
		Assert.True(ui.DrawOnTexture(des, new Rect(2, 1, 4, 4), Fill(4, 4, Color.blue), new Rect(0, 0, 4, 4)));
		Assert.Equal("blue blue red red red", string.Join(" ", new[] { des.GetPixel(2, 6), des.GetPixel(5, 3), des.GetPixel(2, 7), des.GetPixel(6, 3), des.GetPixel(1, 3) }
			.Select(c => c == Color.blue ? "blue" : c == Color.red ? "red" : c.ToString())));
		// Only the 4x4 source rectangle is copied, to x 4 to 7 and top rows 0 to 3. Stored row 4
		// is top row 3.
		Assert.True(ui.DrawOnTexture(des, new Rect(4, 0, 4, 4), Fill(8, 8, Color.green), new Rect(0, 0, 4, 4)));
		Assert.Equal(Color.green, des.GetPixel(7, 4));
		// x 6 + 4 and y 6 + 4 both pass the 8-pixel edge, so nothing is drawn.
		Assert.False(ui.DrawOnTexture(des, new Rect(6, 6, 4, 4), Fill(4, 4, Color.blue), new Rect(0, 0, 4, 4)));

		// A 2x2 sheet: page 0 (top left) green, the other cells a quarter-opaque blue.
		Texture2D sheet = Fill(8, 8, new Color(0, 0, 1, 0.25f));
		// Stored rows 4 to 7 are the top half, and x 0 to 3 the left half.
		sheet.SetPixels(0, 4, 4, 4, Enumerable.Repeat(Color.green, 16).ToArray());
		Texture2D bg = Fill(16, 16, Color.red);
		// Page 0's green 4x4 cell goes to x 2 to 5 and top rows 3 to 6, stored rows 12 to 9. The
		// result is a new texture, while bg itself stays red.
		Texture2D mixed = ui.MixTexture(bg, sheet, new Vector2(2, 3), 0, 2, 2);
		Assert.Equal(Color.red, bg.GetPixel(2, 12));
		Assert.Equal("G G R R R", string.Join(" ", new[] { mixed.GetPixel(2, 12), mixed.GetPixel(5, 9), mixed.GetPixel(2, 8), mixed.GetPixel(2, 13), mixed.GetPixel(6, 9) }
			.Select(c => c == Color.green ? "G" : c == Color.red ? "R" : c.ToString())));
		ui.MixTexture(ref bg, sheet, Vector2.zero, new Rect(4, 0, 8, 4));
		// Quarter-opaque blue over red gives red 255 × 0.75 ≈ 191 and blue 255 × 0.25 ≈ 64, with
		// alpha 255. Stored row 11 (top row 4) stays red, so four rows were drawn.
		Assert.Equal(new Color32(191, 0, 64, 255), (Color32)bg.GetPixel(0, 15));
		Assert.Equal(Color.red, bg.GetPixel(0, 11));

		zUtil.SaveTextureFile(zUtil.GetStoragePath() + "sheet.png", sheet);
		zObject cell = ui.CreateObject(-1, "cell", ui.AddResource("", "sheet.png", 2, 2, false), zAttrib.aImage, 0, 0, 0, 0, true, 0, 0);
		// Drawn at x 8 to 11 and top rows 0 to 3 (stored 15 to 12), so (11,12) is the green cell's
		// last pixel.
		Assert.Equal(Color.green, ui.MixTexture(bg, new Vector2(8, 0), cell).GetPixel(11, 12));
		// At (12,12) the cell fills x 12 to 15 and stored rows 3 to 0, so (15,0) is green and
		// (11,0), left of it, stays red.
		ui.MixTexture(ref bg, new Vector2(12, 12), cell);
		Assert.Equal(Color.green, bg.GetPixel(15, 0));
		Assert.Equal(Color.red, bg.GetPixel(11, 0));
		cell.Resource.PageWidth = cell.Resource.PageHeight = 0.5f;   // the cell fractions that LoadXML stores
		Assert.Equal(Color.green, ui.MixTexture(bg, new Vector2(8, 0), cell).GetPixel(11, 12));
	}

	// A list in the Present panel: drawn in it, dragged, flung on release, and a tap reports the item and the point in it.
	[Fact]
	public void ScrollListDragsFlingsAndReportsTaps()
	{
		zInterFaceCtrl ui = Fresh("Present");
		List<zObject> rows = new List<zObject>();
		// Twenty ScrollItem rows, each 560x90, held in a list of their own rather than in a
		// project.
		for (int i = 0; i < 20; i++) ui.AddGroupObj(rows, 0, "row" + i, "ScrollItem", 0, 0, 560, 90, true);
		zScroll list = ui.ScrollCtr.AddScroll(1, ui.PrjLst[1].Objlst[5].rect, 560, 90, false, ref rows);
		new GameObject("Screen").AddComponent<Panel>().UI = ui;
		Game.Run("wait 1");
		// The list's first row is drawn at the top left of its area, (40,200).
		Assert.Contains(EngineHost.Draws, d => d.Rect == new Rect(40, 200, 560, 86));
		// Dragging from y 400 to 300 over three frames scrolls by 100. Row 1, at 200 + 90 before
		// the drag, is then drawn at 190.
		Game.Run("down 320 400", "down 320 350", "down 320 300", "wait 1");
		Assert.Equal(100, list.scrollPos.y);
		Assert.Contains(EngineHost.Draws, d => d.Rect == new Rect(40, 190, 560, 86));
		// After release the list keeps moving past 200 on its own and stops within the next 60
		// frames. Neither the drag nor the fling records a click.
		Game.Run("up", "wait 5");
		Assert.True(list.isScroll);
		Assert.True(list.scrollPos.y > 200);
		Game.Run("wait 60");
		Assert.False(list.isScroll);
		Assert.Empty(clicks);
		float y = list.scrollPos.y;
		Game.Run("tap 320 500", "wait 1");
		Assert.Equal(y, list.scrollPos.y);
		// The tap is at (280,300) inside the list, so the content y is scroll + 300. With scroll
		// 250, for example, that is row 550 / 90 = 6 at y 550 % 90 = 10, in project 1.
		Assert.Equal("1 " + (int)((y + 300) / 90) + " 280 " + (int)((y + 300) % 90), Assert.Single(clicks));
	}

	// Animation pages, and the page's cell drawn from a sheet added at run time; copies of a group and a tile keep every field and share no object with the original.
	[Fact]
	public void ObjectsAnimateAndCopy()
	{
		zInterFaceCtrl ui = Fresh("Present");
		zObject bg = ui.PrjLst[0].Objlst[0];
		bg.Speed = 0.5f;
		Assert.Equal(3, bg.Animate(7));
		Assert.Equal(2, bg.Animate(36));
		Assert.Equal(3, bg.AnimateLength(2, 5, 10));
		Assert.Equal(3, bg.Page);
		// On a 4x2 sheet, page 5 is column 5 % 4 = 1 and row 5 / 4 = 1 from the top, the bottom
		// row. Texture coordinates count from the bottom, so they are (0.25, 0) with size (0.25,
		// 0.5).
		ui.CreateObject(0, "cell", ui.AddResource("ImageRes/ui", "present", 4, 2), zAttrib.aImage, 0, 0, 10, 10, true, 0, 5);
		new GameObject("Screen").AddComponent<Panel>().UI = ui;
		Game.Run("wait 1");
		Assert.Contains(EngineHost.Draws, d => d.TexCoords == new Rect(0.25f, 0, 0.25f, 0.5f));

		zObject turned = ui.GroupLst[0].Objlst[0];
		// Values other than the defaults, so that Dump shows whether Clone copies scale, rotation
		// offset and angle.
		turned.Scale = turned.RotOffect = new Vector2(2, 3);
		turned.RotAngle = 30;
		zGroup copy = ui.GroupLst[0].Clone("Row");
		Assert.Equal(Names(ui.GroupLst[0].Objlst, Dump), Names(copy.Objlst, Dump));
		// The copy's objects are distinct from the original's: renaming one leaves the original's
		// empty FileName.
		copy.Objlst[2].FileName = "changed";
		Assert.Equal("", ui.GroupLst[0].Objlst[2].FileName);

		zTile tile = ui.PrjLst[1].MakeTile();
		zTile twin = tile.Clone();
		// Changing the twin's object leaves the tile's object at x 20.
		twin.Objlst[0].x = 999;
		Assert.Equal(20, tile.Objlst[0].x);
	}

	// Spin counter and tails: refills one per interval, stops at the cap, the cap slides the clock; a spend below zero is refused.
	[Fact]
	public void TimersRefillUpToTheirCaps()
	{
		Fresh();
		PlayerPrefs.SetInt("Spins", 0);
		PlayerPrefs.SetString("SpinsTime", System.DateTime.Now.AddMinutes(-25).ToString());
		zTimeCtrl spins = new zTimeCtrl("Spins", 10, 3);
		for (int i = 0; i < 4; i++) spins.Update();
		// At the cap of 3 the time string is ---.--, and AddCnt may still go past the cap.
		Assert.Equal("3 3 ---.--", spins.TimeCnt + " " + PlayerPrefs.GetInt("Spins") + " " + spins.TimeStr);
		Assert.Equal(4, spins.AddCnt(1));
		spins.AddCnt(-2);
		spins.Update();
		// Back below the cap, the countdown starts near a full 10 minutes. The pattern allows 9:50
		// to 10:00 for the time the test takes.
		Assert.Matches("^(9:5[0-9]|10:00)$", spins.TimeStr);
		Assert.Equal(2, PlayerPrefs.GetInt("Spins"));

		PlayerPrefs.SetInt("TailCnt", 3);
		PlayerPrefs.SetString("datetime", System.DateTime.Now.AddMinutes(-10).ToString());
		scPlayTimeCheck tails = new scPlayTimeCheck();
		for (int i = 0; i < 3; i++) tails.Update();
		// Refilled to 5, where the clock stops. A spend of 6 from 5 is refused, while 2 leaves 3
		// and starts a countdown near 5:00.
		Assert.Equal("5 ---.--", tails.TimeCnt + " " + tails.TimeStr);
		Assert.False(tails.DecTailCnt(6));
		Assert.True(tails.DecTailCnt(2));
		tails.Update();
		Assert.Matches("^(4:5[0-9]|5:00)$", tails.TimeStr);
		tails.AddTailCnt(2000);
		// A large add is clamped to 999.
		Assert.Equal(999, PlayerPrefs.GetInt("TailCnt"));
	}

	// Each request reaches the server stand-in; finished ones go to the callback, failed ones only to the log.
	[Fact]
	public void WebControlHandsRepliesToItsCallback()
	{
		Fresh();
		// A record for this device, so the FoxRank reply can carry its nickname and best rank.
		Game.Server.Players[EngineHost.DeviceId] = new GameServer.Player { ClientID = EngineHost.DeviceId, NickName = "WebFox", BestRecord = 100 };
		Dictionary<eHttpPage, string> got = new Dictionary<eHttpPage, string>();
		zWebControl web = new zWebControl((pg, text) => got.Add(pg, text));
		// Steps the engine and the control up to 3000 times, 10 ms apart (about 30 s), until the
		// queue of calls is empty.
		System.Action finish = () => { for (int i = 0; i < 3000 && web.CallWebList.Count > 0; i++) { EngineHost.Step(); web.Update(); Thread.Sleep(10); } };
		web.web_Notice(1);
		web.web_Ranking(1, "other", 300);
		web.web_Recording(1, "other", 500);
		web.web_Version("http://www.game-server.example:7494/foxtailVer.txt");
		web.web_Version("http://www.game-server.example:7494/none.txt");
		finish();
		web.web_FoxRank(1, 700, true);
		finish();
		// Sorting makes the order of replies irrelevant. Since Dictionary.Add throws on a second
		// reply for the same page, the 404 for the missing file must not reach the callback.
		Assert.Equal(new[] { eHttpPage._Version, eHttpPage._Notice, eHttpPage._Ranking, eHttpPage._Recording, eHttpPage._FoxRank }.OrderBy(p => p), got.Keys.OrderBy(p => p));
		Assert.StartsWith("1|", got[eHttpPage._Notice]);
		Assert.Matches(@"^1\|\d+$", got[eHttpPage._Ranking]);
		Assert.Equal("1", got[eHttpPage._Recording]);
		Assert.Equal(File.ReadAllText(Path.Combine(Game.Server.DataDir, "foxtailVer.txt")), got[eHttpPage._Version]);
		Assert.EndsWith("|WebFox," + Game.Server.Players[EngineHost.DeviceId].BestRank + ",700", got[eHttpPage._FoxRank]);
		Assert.Contains(Game.Log, l => l.StartsWith("404"));
	}

	// Lines go out to a loopback peer; the peer's lines come back whole and in order as they arrive, blank ones dropped; its close ends the reader.
	[Fact]
	public void NetClientTalksToALoopbackPeer()
	{
		// Port 0 lets the system pick a free port, read back from LocalEndpoint.
		TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
		peer.Start();
		NetClient net = new NetClient("127.0.0.1", ((IPEndPoint)peer.LocalEndpoint).Port);
		using TcpClient side = peer.AcceptTcpClient();
		StreamReader reader = new StreamReader(side.GetStream());
		StreamWriter writer = new StreamWriter(side.GetStream()) { AutoFlush = true };
		Assert.True(net.SendText("hello"));
		// The array form joins its parts with spaces and ends the line with one more space.
		net.SendText(new[] { "MOVE", "3", "4" });
		Assert.Equal("hello|MOVE 3 4 ", reader.ReadLine() + "|" + reader.ReadLine());
		// Written from another thread while the client reads, so lines arrive split across reads.
		// The empty line and the line of spaces come first and must not appear in the result.
		new Thread(() => { writer.Write("\n  \n"); for (int i = 0; i < 4000; i++) writer.WriteLine(i); }).Start();
		List<string> got = new List<string>();
		string line;
		// Polls for up to 30 s, sleeping 1 ms whenever no whole line is ready.
		for (Stopwatch t = Stopwatch.StartNew(); got.Count < 4000 && t.ElapsedMilliseconds < 30000; )
			if (net.ReadStr(out line)) got.Add(line); else Thread.Sleep(1);
		Assert.Equal(Enumerable.Range(0, 4000).Select(n => n.ToString()), got);
		Assert.False(net.ReadStr(out line));
		side.Close();   // the end of the stream ends the reader thread
		// ReadTh is private, so the reader thread is fetched by reflection and must end within a
		// second of the peer closing.
		Assert.True(((Thread)typeof(NetClient).GetField("ReadTh", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(net)).Join(1000));
		net.EndClient();
		peer.Stop();
	}

	[Fact]
	public void UtilConvertsTileAndWorldPositions()
	{
		// Tile to world and back returns the same tile, but world to tile to world does not return
		// the first point: x 10 becomes 9.
		Util.Point3 tile = Util.ToTilePos(new Vector3(10, 4.8f, -11.5f));
		Assert.Equal("2 2 -3", tile.x + " " + tile.y + " " + tile.z);
		Assert.Equal(new Vector3(9, 4.7f, -13.5f), Util.ToWorldPos(tile));
		Util.Point3 back = Util.ToTilePos(Util.ToWorldPos(new Util.Point3(7, -1, 40)));
		Assert.Equal("7 -1 40", back.x + " " + back.y + " " + back.z);
		// Halves round away from zero (2.5 to 3, -2.5 to -3), and -0.4 rounds to 0.
		Assert.Equal("3 -3 0", Util.FloatToInt(2.5f) + " " + Util.FloatToInt(-2.5f) + " " + Util.FloatToInt(-0.4f));
	}

	// csTest logs its Hangul text back unchanged from the euc-kr round trip.
	[Fact]
	public void CsTestRoundTripsHangulThroughEucKr()
	{
		Fresh();
		new GameObject("csTest").AddComponent<csTest>();
		// One frame is enough for the component to write the line to the log.
		EngineHost.Step();
		Assert.Contains("홍길동", Game.Log);
	}
}
