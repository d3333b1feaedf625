using UnityEngine.UI;

/// <summary>
/// A graphic that draws nothing but still takes taps while raycastTarget is on.
/// </summary>
public class NonDrawingGraphic : Graphic
{

}
