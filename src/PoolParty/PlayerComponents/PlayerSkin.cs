/*
 * Applies a player's look to one body renderer by writing shader properties: a base texture,
 * per-region highlight textures, a jersey-active flag and a team colour. UpdateSkinWithGivenData
 * runs the whole sequence from a PlayerSetupData, and each of the other methods changes one part.
 * Every change goes through this renderer's material.
 */
using UnityEngine;

namespace PoolParty.PlayerComponents
{
    public class PlayerSkin : MonoBehaviour
    {
        public Renderer bodyRenderer;

        /// <summary>
        /// The base texture last applied by ChangeBaseSkin, kept on the component.
        /// </summary>
        public Texture texture;
        
        public void UpdateSkinWithGivenData(PlayerSetupData data)
        {
            ChangeBaseSkin(data.texture);
            ChangeHighlightSkin(data);
            
            // With no candidate list, or an empty one, highlightColor is used; otherwise the first
            // candidate wins, so [red, blue] gives red.
            if (data.colorPalette.potentialHighlightColors == null ||
                data.colorPalette.potentialHighlightColors.Count == 0)
            {
                ChangeHighlightSkinColor(data.colorPalette.highlightColor);
            }
            else
            {
                ChangeHighlightSkinColor(data.colorPalette.potentialHighlightColors[0]);
            }
        }
        
        public void ChangeBaseSkin(Texture newSkin)
        {
            texture = newSkin;
            // Reading Renderer.material gives this renderer its own material instance, so these
            // changes affect only this player.
            bodyRenderer.material.SetTexture("_MainTex", texture);
        }
        
        public void ChangeHighlightSkin(PlayerSetupData data)
        {
            bodyRenderer.material.SetTexture("_BodySkin", data.bodyHighlights);
            bodyRenderer.material.SetTexture("_ArmsSkin", data.armsHighlights);
            bodyRenderer.material.SetTexture("_LegsSkin", data.legsHighlights);
            
            // The player's own region highlights show, so the shader's jersey layer goes off; the
            // Texture overload turns it on.
            bodyRenderer.material.SetFloat("_TeamJerseyActive", 0f);
        }
        
        /// <summary>
        /// Overload for a single jersey texture, written to _TeamJersey instead of the three region
        /// slots.
        /// </summary>
        public void ChangeHighlightSkin(Texture highlightSkin)
        {
            bodyRenderer.material.SetTexture("_TeamJersey", highlightSkin);
            
            bodyRenderer.material.SetFloat("_TeamJerseyActive", 1f);
        }

        public void ChangeHighlightSkinColor(Color c)
        {
            bodyRenderer.material.SetColor("_TeamColor", c);
        }
        
    }
}
