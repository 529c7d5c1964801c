/*
 * Records where one line's quads sit in a shared vertex list: each segment is two triangles, so 6
 * vertices, as drawn below.
 */
using UnityEngine;
public class Line
{
    int _startVertexIndex;
    int _endVertexIndex;
    int _vertexCount;
    //(0,1)--(1,1)
    //|  A  /  B  |
    //|    /  C   |
    //(0,0)--(1,0)
    //每段6个顶点
    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        // The end index is inclusive: start 12 with length 2 gives 2 * 6 - 1 + 12 = 23.
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;

    }
    public int StartVertexIndex
    {
        get { return _startVertexIndex; }
    }
    public int EndVertexIndex
    {
        get { return _endVertexIndex; }
    }
    public int VertexCount
    {
        get { return _vertexCount; }
    }
}
