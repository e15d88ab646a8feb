// Stand-in for the Rewired input library: players whose axes and buttons the host feeds
// (SetAxis, SetButton). Not Rewired; only the members the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();
	}

	public sealed class PlayerHelper
	{
		private readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

		public Player GetPlayer(int playerId) => byId.TryGetValue(playerId, out Player player) ? player : byId[playerId] = new Player();

		internal void EndFrame()
		{
			foreach (Player player in byId.Values) player.heldLastFrame = new HashSet<string>(player.held);
		}

		internal void Clear() => byId.Clear();
	}

	public sealed class Player
	{
		private readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal readonly HashSet<string> held = new HashSet<string>();
		internal HashSet<string> heldLastFrame = new HashSet<string>();

		public Vector2 GetAxis2D(string xAxisAction, string yAxisAction) => new Vector2(Axis(xAxisAction), Axis(yAxisAction));
		/// <summary>
		/// True from SetButton until EndFrame runs, however long the host waits in between, whereas
		/// Rewired reports a press for one frame only.
		/// </summary>
		public bool GetButtonDown(string actionName) => held.Contains(actionName) && !heldLastFrame.Contains(actionName);
		public bool GetButtonUp(string actionName) => !held.Contains(actionName) && heldLastFrame.Contains(actionName);

		public void SetAxis(string actionName, float value) => axes[actionName] = value;

		public void SetButton(string actionName, bool held)
		{
			if (held) this.held.Add(actionName);
			else this.held.Remove(actionName);
		}

		private float Axis(string actionName) => axes.TryGetValue(actionName, out float value) ? value : 0f;
	}
}
