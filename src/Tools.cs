using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
	public static class DebugDevBuild
	{
		public static void Log(string message)
		{
			if (Debug.isDebugBuild)
				Debug.Log(message);
		}
	}

	public static class Tools
	{
		/// <summary>
		/// Wraps the text in Unity rich-text colour tags.
		/// </summary>
		public static string StrColored(this string text, DebugColors color)
		{
			return "<color=" + color + ">" + text + "</color>";
		}

		public static Color SetAlpha(this Color color, float alpha)
		{
			return new Color(color.r, color.g, color.b, alpha);
		}

		public static void SetAngleZ(this Transform trans, float angle)
		{
			trans.localEulerAngles = new Vector3(trans.localEulerAngles.x, trans.localEulerAngles.y, angle);
		}

		/// <summary>
		/// Both ends are included.
		/// </summary>
		public static int RandomInt(int min, int max)
		{
			return Random.Range(min, max + 1);
		}

		/// <summary>
		/// Fades the text's colour to the target over duration seconds.
		/// </summary>
		public static IEnumerator ChangeColor(Text text, Color target, float duration)
		{
			Color start = text.color;
			for (float time = 0f; time < duration; time += Time.deltaTime)
			{
				text.color = Color.Lerp(start, target, time / duration);
				yield return null;
			}
			text.color = target;
		}
	}
}
