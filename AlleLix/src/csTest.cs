/*
 * Unity component that, on Start, encodes a Hangul string to Base64 through the euc-kr code page
 * and logs it decoded back. The overloads that take an Encoding do the same round trip with an
 * encoding the caller chooses.
 */
using UnityEngine;
using System.Text;

public class csTest : MonoBehaviour
{
    protected string Base64Encode(string str)
    {
        // Encoding.GetEncoding throws if the euc-kr code page is not available in the runtime.
        return System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("euc-kr").GetBytes(str));
    }


    protected string Base64Decode(string str)
    {
        return System.Text.Encoding.GetEncoding("euc-kr").GetString(System.Convert.FromBase64String(str));
    }

     public string Base64Encode(string src, System.Text.Encoding enc)
    {
        byte[] bytes = enc.GetBytes(src);
        return System.Convert.ToBase64String(bytes);
    }

    public string Base64Decode(string src, System.Text.Encoding enc)
    {
        byte[] bytes = System.Convert.FromBase64String(src);
        return enc.GetString(bytes);
    }

	void Start ()
    {
        string base64_str = Base64Encode("홍길동");
        Debug.Log (Base64Decode(base64_str));
	}
	
	// Update is called once per frame
	void Update ()
    {
	}


  
}
