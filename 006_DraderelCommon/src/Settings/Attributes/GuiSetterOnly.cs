/*
 * Marker attribute for properties that carries no data and may be applied several times to one
 * property.
 */
using System;

namespace Draderel.Common.Settings.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class GuiSetterOnly : Attribute
    {

    }
}
