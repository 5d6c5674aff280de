public class GameObjectTag
{
	public GameObjectTag ()
	{
	}

	public static BulletTag BulletTagProcess (string tag)
	{
		int startIndex = 7;
		int temp1 = int.Parse (tag.Substring (startIndex));
		int attackDame = temp1 / 100;
		int maskLayer = temp1 % 5;

		return new BulletTag (attackDame, maskLayer);
	}
}
