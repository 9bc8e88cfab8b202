/*
 * Lays out and toggles two nend icon ad views: a vertical strip of three small icons and a
 * horizontal row of four larger ones. Only one is shown at a time. init and MenuClose events pick
 * the vertical layout, and MenuNext picks the horizontal one.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Layout;
using NendUnityPlugin.Common;

public class NendManager : MonoBehaviour {
	public NendAdIcon iconV;
	public NendAdIcon iconH;
    public bool IsVertical;

	public bool IsAwakeInit;

    // Use this for initialization
	void Awake()
	{

	}

	void Start()
	{
		if (IsAwakeInit) {
			init ();
		}
	}

    // Update is called once per frame
    void Update()
    {

    }

	public void init()
	{
		SetIsVertical (true);
	}

	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch (ehEvent.name) {
		case "MenuClose":
			SetIsVertical (true);
			break;
		case "MenuNext":
			SetIsVertical (false);
			break;
		}
	}

    public void SetIsVertical(bool isVertical)
    {
		// A new builder is made on every call, in DP units, so each layout is rebuilt from scratch
		// before it is applied.
		NendAdIconLayoutBuilder b = new NendAdIconLayoutBuilder();
		b.Unit(ComplexUnit.DP);

        if (isVertical)
        {
			b.Orientation(Orientation.VERTICAL);
			b.Gravity(1 | 8);
			// Vertical layout: three 50 dp icons with no titles or spacing, 60 dp above the bottom
			// edge.
			for (int i = 0; i < 3; i++) {
				b.Size (i, 50);
				b.TitleVisible (i, false);
				b.SpaceEnabled (i, false);
			}
			b.MarginBottom (60f);
			iconV.Layout (b);
			iconV.Show ();
			iconH.Hide ();
        }
        else
        {
			b.Orientation(Orientation.HORIZONTAL);
			b.Gravity(8 | 32);
			// Horizontal layout: four 75 dp icons with spacing and no titles, 50 dp above the
			// bottom edge.
			for (int i = 0; i < 4; i++) {
				b.Size (i, 75);
				b.TitleVisible (i, false);
				b.SpaceEnabled (i, true);
			}
			b.MarginBottom (50f);
			iconH.Layout (b);
			iconV.Hide ();
			iconH.Show ();
        }
    }
}
