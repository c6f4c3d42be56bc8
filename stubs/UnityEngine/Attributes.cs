// Stand-in for the Unity engine: the inspector attributes on the game's fields.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A heading above fields in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>
    /// A field's hint in the inspector.
    /// </summary>
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    /// <summary>
    /// A gap above a field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }

        public SpaceAttribute(float height) { }
    }

    /// <summary>
    /// Keeps a public field out of the inspector.
    /// </summary>
    public class HideInInspectorAttribute : Attribute
    {
    }

    /// <summary>
    /// Limits a number field to a range in the inspector.
    /// </summary>
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Assertions
{
}
