/// <summary>
/// Turns a tag into a BulletTag: the number n after its seventh character gives id n/100 and level
/// n%5, so 1203 gives id 12 and level 3.
/// </summary>
public class GameObjectTag
{
	public GameObjectTag ()
	{
	}

	public static BulletTag BulletTagProcess (string tag)
	{
		int startIndex = 7;
		int tagNumber = int.Parse (tag.Substring (startIndex));
		int id = tagNumber / 100;
		int level = tagNumber % 5;

		return new BulletTag (id, level);
	}
}
