/*
 * Keeps the game's language state in static fields. InitLanguage chooses Korean, Japanese or
 * English from the system language and loads a matching GUISkin. It also loads a text resource of
 * "key|value" lines into txText, once per run. SetTextLanguage then swaps each UI object's
 * FileName for its mapped value. Later calls reuse the cached dictionary and skin.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AlleLix;

public static class zLanguage
{
    public enum Language
    {
        _Korean=0,
        _English,
        _Japanese,
        _Chinese,
    }

    /// <summary>
    /// Pages of language-dependent images: the store title per language, and the gift icon
    /// (grape, tail, gold as elsewhere).
    /// </summary>
    public enum _Language
    {
        _txt_store_ko = 0,
        _txt_store_en = 1,
        _txt_store_ja = 2,
        _txt_store_cn = 3,
        _buy_button_grape = 4,
        _buy_button_view = 5,
        _buy_button_gold = 6,
    }

    public static Language eLang;

    public static GUISkin MainSkin;

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so a language file with a duplicate key stops the
    /// load partway through.
    /// </summary>
    public static Dictionary<string, string> txText = new Dictionary<string, string>();

    /////////////////////////////////////////////////////////////////
    public static GUISkin InitLanguage(zInterFaceCtrl UICtrl = null)
    {
        Debug.Log(Application.systemLanguage + "  txText.Count" + txText.Count);

        // A non-empty dictionary means loading has already happened. Only the mapping is
        // reapplied, and eLang and MainSkin keep their earlier values.
        if (txText.Count != 0)
        {
            if (UICtrl != null)
                SetTextLanguage(UICtrl);

            return MainSkin;
        }



        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean: eLang = Language._Korean; break;
            case SystemLanguage.Japanese: eLang = Language._Japanese; break;
            // Every other system language, Chinese included, falls back to English, so _Chinese is
            // never assigned here.
            default: eLang = Language._English; break;
        }


      
        TextAsset langFile ;

        switch (eLang)
        {
            case Language._Korean: MainSkin = (GUISkin)Resources.Load("GUI/Notice", typeof(GUISkin));
                                   langFile = (TextAsset)Resources.Load("text/kor", typeof(TextAsset)); break;
            case Language._Japanese: MainSkin = (GUISkin)Resources.Load("GUI/Noticejp", typeof(GUISkin));
                                    langFile= (TextAsset)Resources.Load ("text/japan", typeof(TextAsset));  break;
            default: MainSkin = (GUISkin)Resources.Load("GUI/Notice", typeof(GUISkin));
                     langFile = (TextAsset)Resources.Load("text/english", typeof(TextAsset)); break;
        }

        Debug.Log(langFile.text);

        using (System.IO.StringReader reader = new System.IO.StringReader(langFile.text))
        {
            while (true)
            {
                string str = reader.ReadLine();

                if (str == null) break;

                // For example, the line " title | Store " splits into "title " and " Store", which
                // are trimmed to the pair title→Store. Lines without '|' are skipped, and any
                // fields after the second are ignored.
                string[] strs = str.Trim().Split('|');

                if (strs.Length < 2) continue;

                txText.Add(strs[0].Trim(), strs[1].Trim());
            }
        }

        Debug.Log("  txText.Count" + txText.Count);
        if (UICtrl != null)
            SetTextLanguage(UICtrl);

        return MainSkin;
    }




    public static void SetTextLanguage(zInterFaceCtrl UICtrl)
    {
        foreach (zProject prj in UICtrl.PrjLst)
        {
            foreach (zObject obj in prj.Objlst)
            {
                // FileName is overwritten in place, so a later call looks up the value already
                // substituted; it changes again only if that value is itself a key.
                if (txText.ContainsKey(obj.FileName))
                    obj.FileName = txText[obj.FileName];
           }
        }
    }
}
