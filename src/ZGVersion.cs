/*
 * Stores the version string and code passed to SetData, and reports whether the bundled version is
 * lower than the stored one.
 */
using UnityEngine;
using System.Globalization;

// 버전을 구한다.
public static class ZGVersion
{
    public      static      int         _version_code       = 0;
    public      static      string      _version            = string.Empty;

    public      static      bool        IsUpdate             
    { 
        get
        {
            // The BundleVersion resource is loaded on every read. If the resource or its component
            // is missing, the bundle version counts as "0".
            GameObject obj = Resources.Load("BundleVersion") as GameObject;
            ZGBundleVersionData data = null;

            if (obj != null)
            {
                data = obj.GetComponent<ZGBundleVersionData>();
            }

            string bundleGameVerC = string.Empty;

            if (data != null)
            {
                bundleGameVerC = data.BundleVersion;
            }
            else
            {
                bundleGameVerC = "0";
            }

            // Both strings are parsed as floats with the invariant culture, so "1.5" means 1.5
            // under any device locale, and a non-numeric string throws FormatException. For
            // example, bundle "1.2" with stored "1.3" gives true. Before SetData, _version is
            // empty, the stored version stays 0, and the result is false.
            float bundleGameVerF = float.Parse(bundleGameVerC, CultureInfo.InvariantCulture);
            float serverVer = 0;

            if (string.IsNullOrEmpty(_version) == false)
            {
                serverVer = float.Parse(_version, CultureInfo.InvariantCulture);
            }

            return bundleGameVerF < serverVer;
        }
    }

    public      static      bool        IsAppChange =   false;
    public      static      bool        IsLoaded    =   false;

	public		static		void		SetData				(string version,int code)
	{
		IsLoaded		=	true;

		_version_code	=	code;
		_version		=	version;
	}
}
