using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void LogoFadesInFrameByFrame()
    {
        Load("Logo");
        UITexture logo = GameObject.Find("Logo/Logo 1").GetComponent<UITexture>();
        Engine.Frame();
        float before = logo.alpha;
        Engine.Run(0.5f);
        Assert.Equal("Logo", Engine.SceneName);
        Assert.True(logo.alpha > before && logo.alpha < 1f);
    }
}
