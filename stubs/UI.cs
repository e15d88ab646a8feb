// Stand-in for Unity's UI (Image, Slider), Events (UnityAction) and Serialization
// (FormerlySerializedAs) parts and for TextMeshPro's TMP_Text. Not the real libraries; only the
// members the game's scripts call.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}

namespace TMPro
{
	public class TMP_Text : UnityEngine.Behaviour
	{
		public string text;
	}
}
