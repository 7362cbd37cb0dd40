/*
 * Checks a logo that swaps its sprite to match the localization language, and a player skin that
 * writes textures, a team color and a jersey flag into its body material. Each test wires the
 * component's fields in code, then drives it and asserts on the sprite or material values.
 */
using System.Collections.Generic;
using I2.Loc;
using PoolParty.PlayerComponents;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LogoAndSkinTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test.
    /// </summary>
    public LogoAndSkinTests()
    {
        EngineHost.Reset();
    }

    [Fact]
    public void LogoFollowsTheLanguageAlsoAfterBeingShownAgain()
    {
        var gameObject = new GameObject("Logo");
        // The object is inactive while the component is added and wired, so the logo's activation
        // code first runs at SetActive(true), with every sprite already set.
        gameObject.SetActive(false);
        var logo = gameObject.AddComponent<LocalizeLogo>();
        logo.logo = gameObject.AddComponent<Image>();
        logo.StandardLogo = new Sprite();
        logo.ChineseLogo = new Sprite();
        logo.JapaneseLogo = new Sprite();
        LocalizationManager.CurrentLanguage = "Japanese";

        gameObject.SetActive(true);
        Assert.Same(logo.JapaneseLogo, logo.logo.sprite);
        LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
        Assert.Same(logo.ChineseLogo, logo.logo.sprite);
        // Both Chinese variants map to the one Chinese sprite. English, and later an empty name,
        // fall back to the standard sprite.
        LocalizationManager.CurrentLanguage = "Chinese (Traditional)";
        Assert.Same(logo.ChineseLogo, logo.logo.sprite);
        LocalizationManager.CurrentLanguage = "English";
        Assert.Same(logo.StandardLogo, logo.logo.sprite);

        // Hiding the logo, switching the language and showing it again checks that the sprite is
        // refreshed on reactivation, not only while the logo stays active.
        gameObject.SetActive(false);
        LocalizationManager.CurrentLanguage = "Japanese";
        gameObject.SetActive(true);
        Assert.Same(logo.JapaneseLogo, logo.logo.sprite);
        LocalizationManager.CurrentLanguage = "";
        Assert.Same(logo.StandardLogo, logo.logo.sprite);
    }

    [Fact]
    public void SkinPaintsOnlyItsOwnRenderer()
    {
        var skin = new GameObject("Player").AddComponent<PlayerSkin>();
        skin.bodyRenderer = skin.gameObject.AddComponent<Renderer>();
        var other = new GameObject("Other").AddComponent<Renderer>();
        var data = ScriptableObject.CreateInstance<PlayerSetupData>();
        data.texture = new Texture2D();
        data.bodyHighlights = new Texture2D();
        data.armsHighlights = new Texture2D();
        data.legsHighlights = new Texture2D();
        data.colorPalette = ScriptableObject.CreateInstance<PlayerColorPalette>();
        data.colorPalette.highlightColor = new Color(0f, 1f, 0f);
        data.colorPalette.potentialHighlightColors = new List<Color> { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f) };
        var jersey = new Texture2D();
        // Read once, before any skin call, so the asserts pass only if the skin writes into the
        // material the renderer already returns.
        var material = skin.bodyRenderer.material;

        skin.ChangeHighlightSkin(jersey);
        Assert.Same(jersey, material.GetTexture("_TeamJersey"));
        Assert.Equal(1f, material.GetFloat("_TeamJerseyActive"));

        // Applying setup data sets the jersey flag back to 0. It takes the team color from the
        // first potential highlight color, red here, rather than from highlightColor.
        skin.UpdateSkinWithGivenData(data);
        Assert.Same(data.texture, material.GetTexture("_MainTex"));
        Assert.Same(data.bodyHighlights, material.GetTexture("_BodySkin"));
        Assert.Same(data.armsHighlights, material.GetTexture("_ArmsSkin"));
        Assert.Same(data.legsHighlights, material.GetTexture("_LegsSkin"));
        Assert.Equal(new Color(1f, 0f, 0f), material.GetColor("_TeamColor"));
        Assert.Equal(0f, material.GetFloat("_TeamJerseyActive"));

        // With the list empty and then null, the team color falls back to highlightColor, green
        // and then black.
        data.colorPalette.potentialHighlightColors.Clear();
        skin.UpdateSkinWithGivenData(data);
        Assert.Equal(new Color(0f, 1f, 0f), material.GetColor("_TeamColor"));
        data.colorPalette.potentialHighlightColors = null;
        data.colorPalette.highlightColor = new Color(0f, 0f, 0f);
        skin.UpdateSkinWithGivenData(data);
        Assert.Equal(new Color(0f, 0f, 0f), material.GetColor("_TeamColor"));

        // The second renderer was never given to the skin, so its material gets no textures.
        Assert.Null(other.material.GetTexture("_MainTex"));
        Assert.Null(other.material.GetTexture("_TeamJersey"));
    }
}
