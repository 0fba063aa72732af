// Stand-in for Unity's built-in components, which here only hold state: animation, particles, audio,
// rendering, cameras, colliders and assets. Not Unity: nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>Reads bools and triggers alike, as Unity's GetBool does.</summary>
		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool v) && v; }
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	/// <summary>Plays its clip for clipLength seconds of game time.</summary>
	public class Animation : Behaviour
	{
		public float clipLength = 1f;
		float playStart;
		bool playing;
		public bool isPlaying { get { return playing && Time.time < playStart + clipLength; } }
		public bool Play() { playing = true; playStart = Time.time; return true; }
		public void Rewind() { playStart = Time.time; }
		public void Sample() { }
		public void Stop() { playing = false; }
	}

	/// <summary>Plays on creation for duration seconds of game time.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		float playStart = float.NegativeInfinity;
		internal override void Created() { playStart = Time.time; }
		public void Play() { playStart = Time.time; }
		public bool IsAlive() { return Time.time < playStart + duration; }
	}

	public class AudioClip : Object { }

	/// <summary>Records what it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Bounds bounds;
		public Sprite() { }
		public Sprite(string name, Rect rect, Bounds bounds) { this.name = name; this.rect = rect; this.bounds = bounds; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;
	}

	public class Canvas : Behaviour { public Camera worldCamera; }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}

	public class CircleCollider2D : Behaviour { }
	public class BoxCollider2D : Behaviour { }
	public class Texture2D : Object { }
	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}
}
