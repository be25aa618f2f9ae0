// The scenes' builders: what each Unity scene file would hold, built in code.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Binds each scene name to the method that builds that scene, so Engine can run the builder
    /// when it is given that name.
    /// </summary>
    public static void RegisterAll()
    {
        Engine.RegisterScene("Logo", Logo);
        Engine.RegisterScene("Data Scene", DataScene); Engine.RegisterScene("MainMenu", MainMenu); Engine.RegisterScene("Loading", Loading); Engine.RegisterScene("Cartoon", Cartoon);
        Engine.RegisterScene("Lobby", Lobby);
        Engine.RegisterScene("PlayScene", PlayScene);
    }

    /// <summary>
    /// Creates a named object and parents it only when a parent is given; a null parent leaves the
    /// object at the root.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        if (parent != null) obj.transform.parent = parent;
        return obj;
    }

    static void Logo()
    {
        // KZLogo gets two logo textures, both made as children of the logo object.
        KZLogo logo = Make("Logo").AddComponent<KZLogo>();
        logo.LogoTexture = new[] { Make("Logo 1", logo.transform).AddComponent<UITexture>(), Make("Logo 2", logo.transform).AddComponent<UITexture>() };
    }
}
