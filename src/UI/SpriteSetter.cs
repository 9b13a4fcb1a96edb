/*
 * Switches a UISprite between the present sprites for unclaimed and claimed states.
 */
namespace UI
{
    public class SpriteSetter
    {
        public static void SetPresentUnGet(UISprite sprite)
        {
            sprite.spriteName = "liwu_an1";
        }

        public static void SetPresentGet(UISprite sprite)
        {
            sprite.spriteName = "liwu";
        }
    }
}
