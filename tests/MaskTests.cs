/*
 * Builds the mask scene for an 800x600 design area and checks each of the four edge masks: name,
 * pivot, position, scale and sprite size.
 */
using UnityEngine;
using Xunit;

public class MaskTests
{
	[Fact]
	public void MasksCoverEachEdgeOfTheDesignArea()
	{
		Transform root = Scenes.Mask(800, 600).transform;
		string[] expected = {
			"MaskTop Bottom (0, 300, -10) (800, 200, 0) 800x200", "MaskBottom Top (0, -300, -10) (800, 200, 0) 800x200",
			"MaskLeft Right (-400, 0, -10) (200, 800, 0) 200x800", "MaskRight Left (400, 0, -10) (200, 800, 0) 200x800" };
		foreach (string line in expected)
		{
			// The first word of each expected line is the mask's name.
			Transform mask = root.FindChild(line.Split(' ')[0]);
			UI2DSprite sprite = mask.GetComponent<UI2DSprite>();
			// For example, the top mask sits at y=300, half of 600, with its pivot at the bottom
			// edge.
			Assert.Equal(line, string.Format("{0} {1} {2} {3} {4}x{5}", mask.gameObject.name, sprite.pivot, mask.localPosition, mask.localScale,
				sprite.sprite2D.rect.width, sprite.sprite2D.rect.height));
		}
	}
}
