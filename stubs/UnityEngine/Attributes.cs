// Stand-in for the Unity engine: inspector and editor attributes (markers only).
using System;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class ExecuteInEditMode : Attribute { }

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
