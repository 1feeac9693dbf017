/*
 * Declares an attribute, allowed only on classes and at most once per class, that holds designer
 * appearance settings: a type, an image resource name, colors as strings, glow intensity, corner
 * radius, font family and size, and width and height.
 */
using System;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BaseActivityDesignerAttribute : Attribute
    {
        public Type AssemblyType { get; set; }
        public string ImageResourceName { get; set; }
        public string ShineColor { get; set; }
        public string GlowColor { get; set; }
        public int GlowIntensity { get; set; }
        public string BackColor { get; set; }
        public string MaskColor { get; set; }
        public string TextForeColor { get; set; }
        public int ShapeRadius { get; set; }
        public string TextFontFamily { get; set; }
        public int TextFontSize { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
