/*
 * Recolours every vertex of a UI mesh from bottonColor at the lowest y to topColor at the highest.
 * The range is taken over the whole mesh, so text gets one gradient across all of its glyphs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds vertex gradient to a UI element's text or image.
/// </summary>
    public class Gradient : BaseMeshEffect
{
    //上面的颜色
    public Color32 topColor = Color.white;
    //下面的颜色
    public Color32 bottonColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;
        int count = vh.currentVertCount;//UI显示内容顶点的值
        if (count == 0)
            return;
        // The vertices are copied first, because the lowest and highest y must be known before any
        // colour can be set.
        List<UIVertex> vertexList = new List<UIVertex>();//添加所有网格的顶点信息去一个list
        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = new UIVertex();
            vh.PopulateUIVertex(ref uiVertex, i);
            vertexList.Add(uiVertex);
        }
        //bottom存储的是y的最小值
        float bottom = vertexList[0].position.y;
        //top存储的是y的最大值
        float top = vertexList[0].position.y;
        //每一个UI元素的顶点数据
        for (int i = 1; i < count; i++)
        {
            //拿这一个顶点的y和当前的top、bottom比较
            float y = vertexList[i].position.y;
            //大于top就更新top
            if (y > top)
            {
                top = y;
                //如果小于的话说明是底部的顶点
            }
            else if (y < bottom)
            {
                bottom = y;
            }
        }
            //顶部和底部相减
            float uiElementHeight = top - bottom;
        // For example, with bottom −50 and top 50, a vertex at y 0 gets t 0.5 and sits halfway
        // between the two colours.
        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = vertexList[i];
            //把顶部和底部的颜色按比值计算
            uiVertex.color = Color32.Lerp(bottonColor, topColor, (uiVertex.position.y - bottom) / uiElementHeight);
            vh.SetUIVertex(uiVertex, i);
        }
    }
}
