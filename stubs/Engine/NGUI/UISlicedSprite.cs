// Stand-in for NGUI's UISlicedSprite: a sprite drawn in nine slices; here a plain UISprite.
public class UISlicedSprite : UISprite
{
}
