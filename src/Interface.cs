/*
 * Declares contracts whose methods take a Unity VertexHelper and a rectangle and return a
 * VertexHelper.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IVertexModifier
{
    VertexHelper FillVertices(VertexHelper vh, Rect rect);
    VertexHelper ApplyVertexEffect(VertexHelper vh, Rect rect);
    VertexHelper ProcessVertices(VertexHelper vh, Rect rect);
}

public interface IRadarVertexModifier : IRadarLayer, IGraphicElement
{
    /// <summary>
    /// Takes radar data as an extra input beside the vertices and rectangle.
    /// </summary>
    VertexHelper ModifyRadarVertices(VertexHelper vh, Rect rect, SpringGUI.RadarBaseData data);
}
