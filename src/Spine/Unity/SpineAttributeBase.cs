/*
 * Shared options for Spine inspector attributes placed on fields: a data field name, a name prefix
 * filter, whether to offer none, and a text-field fallback.
 */
using System;
using UnityEngine;

namespace Spine.Unity
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public abstract class SpineAttributeBase : PropertyAttribute
	{
		public string dataField = string.Empty;
		public string startsWith = string.Empty;
		public bool includeNone = true;
		public bool fallbackToTextField;

		protected SpineAttributeBase()
		{
		}
	}
}
