// What a player sees, as text: the background colour, each active Text, then the grid, top row first.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Picture
{
	public static string Draw()
	{
		var picture = new StringBuilder();
		Color background = Camera.main.backgroundColor;
		picture.AppendLine($"Background: {Byte(background.r)},{Byte(background.g)},{Byte(background.b)}");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			picture.AppendLine(text.gameObject.name + ": " + text.text);
		CollisionEngine grid = CollisionEngine.Instance;
		for (uint y = grid.tamY; y-- > 0;) {
			for (uint x = 0; x < grid.tamX; x++)
				picture.Append(Cell(grid.Get(x, y)));
			picture.AppendLine();
		}
		return picture.ToString();
	}

	static int Byte(float channel) => (int)Math.Round(channel * 255);

	/// <summary>'.' free, a head as its tag's initial, a body tile in lower case, a home as its owner's number.</summary>
	static char Cell(MonoBehaviour occupant)
	{
		if (!occupant || !occupant.gameObject.activeInHierarchy)
			return '.';
		if (occupant is HomeLogic home)
			return (char)('1' + Constantes.Tags.TagToInt(home.player.tag));
		return occupant.GetComponent<PlayerHeadUsesPlayer>() ? occupant.tag[0] : char.ToLower(occupant.tag[0]);
	}
}
