// Stand-in for the nend ad SDK (NendUnityPlugin): shows no icon ad and reaches no server;
// it writes the layout it takes and when its icons are shown or hidden.
using System;
using UnityEngine;

namespace NendUnityPlugin.Common
{
	public enum ComplexUnit { DP }
}

namespace NendUnityPlugin.Layout
{
	using NendUnityPlugin.Common;

	public enum Orientation { VERTICAL, HORIZONTAL }

	// Keeps the orientation, the one setting that differs between the game's two layouts.
	public class NendAdIconLayoutBuilder
	{
		Orientation orientation;

		public NendAdIconLayoutBuilder Unit(ComplexUnit unit) => this;
		public NendAdIconLayoutBuilder Orientation(Orientation value) { orientation = value; return this; }
		public NendAdIconLayoutBuilder Gravity(int gravity) => this;
		public NendAdIconLayoutBuilder Size(int index, int size) => this;
		public NendAdIconLayoutBuilder TitleVisible(int index, bool visible) => this;
		public NendAdIconLayoutBuilder SpaceEnabled(int index, bool enabled) => this;
		public NendAdIconLayoutBuilder MarginBottom(float margin) => this;

		public override string ToString() => orientation.ToString();
	}
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Layout;

	public class NendAdIcon : MonoBehaviour
	{
		public void Layout(NendAdIconLayoutBuilder builder) => Console.WriteLine("nend icon " + name + ": layout " + builder);
		public void Show() => Console.WriteLine("nend icon " + name + ": shown");
		public void Hide() => Console.WriteLine("nend icon " + name + ": hidden");
	}
}
