/*
 * Fills one daily bonus card from the caller's border sprite, title, value sprite, value text and
 * claimed flag, then resizes the value sprite to fit the card. SetContent assigns every field
 * first and calls SnapValueSprite last.
 */
namespace MainMenu
{
    using UnityEngine;
    using GALDETRO.Core.Architecture;

    public class DailyBonusCard : MonoBehaviour
    {
        [SerializeField]
        private UISprite borderSprite;

        [SerializeField]
        private UILabel titleLabel;

        [SerializeField]
        private UISprite valueSprite;

        [SerializeField]
        private UILabel valueLabel;

        [SerializeField]
        private GameObject rewaredObject;

        [SerializeField]
        private Vector2 valueSpriteMaxSize = new Vector2(200f, 200f);

        /// <summary>
        /// The rewarded flag switches the claimed marker object on or off.
        /// </summary>
        public void SetContent(string borderSpriteName, string titleText, string valueSpriteName, string valueText, bool rewarded)
        {
            borderSprite.spriteName = borderSpriteName;
            titleLabel.text = titleText;
            valueSprite.spriteName = valueSpriteName;
            valueLabel.text = valueText;
            rewaredObject.SetActive(rewarded);

            // Must follow the spriteName assignment, because SnapValueSprite measures whichever
            // atlas sprite is currently set.
            SnapValueSprite();
        }

        [ContextMenu("SnapValueSprite")]
        private void SnapValueSprite()
        {
            // Takes the sprite's native atlas size and limits it with SMath.ClampSize against
            // valueSpriteMaxSize. The int casts drop any fractional part. The context menu entry
            // lets this run from the editor.
            UISpriteData spriteData = valueSprite.GetAtlasSprite();
            Vector2 size = new Vector2(spriteData.width, spriteData.height);

            size = SMath.ClampSize(size, valueSpriteMaxSize);

            valueSprite.SetDimensions((int)size.x, (int)size.y);
        }
    }
}
