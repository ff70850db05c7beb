// Stand-in for Unity's inspector and script attributes (no Unity on this machine).
using System;

namespace UnityEngine
{
    public class PropertyAttribute : Attribute { public int order; }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    /// <summary>
    /// The height argument is dropped in this stub, whereas Unity's SpaceAttribute keeps it.
    /// </summary>
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
}
