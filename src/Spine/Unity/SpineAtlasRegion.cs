/*
 * Inspector attribute for a field naming an atlas region; it stores the name of the field that
 * holds the atlas asset.
 */
using UnityEngine;

namespace Spine.Unity
{
	public class SpineAtlasRegion : PropertyAttribute
	{
		public string atlasAssetField;

		public SpineAtlasRegion(string atlasAssetField = "")
		{
			this.atlasAssetField = atlasAssetField;
		}
	}
}
