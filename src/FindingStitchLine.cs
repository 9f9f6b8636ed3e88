/*
 * Splits a colour grid into random single-colour paths. Every cell becomes a Node. Cells are
 * visited in shuffled order, and each cell not yet closed starts a new StitchLine that grows
 * through unclosed neighbours of the same colour. Each node is closed when it is used, so every
 * cell ends up in exactly one line, and a line may be a single cell. nodeArr is shared by both
 * methods, so GetNextNode only works after SetStitchLines has filled it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindingStitchLine
{
    public class Node
    {
        public enum STATE
        {
            NONE = 0,
            CLOSE = 1,
        }

        public Node(int x, int y, Color color)
        {
            Position = new GridPoint(x, y);
            Color = color;
            State = STATE.NONE;
        }

        public STATE State { get; set; }
        public GridPoint Position { get; set; }
        public Color Color { get; set; }
    }

    /// <summary>
    /// Indexed [row, col], with the same dimensions as the colour array.
    /// </summary>
    protected Node[,] nodeArr;
    protected int _minStitchNode = 10;
    protected int _maxStitchNode = 12;

    public List<StitchLine> SetStitchLines(Color[,] colorArr)
    {
        List<StitchLine> stitchLines = new List<StitchLine>();
        nodeArr = new Node[colorArr.GetLength(0), colorArr.GetLength(1)];

        List<Node> list = new List<Node>();

        for (int i = 0; i < colorArr.GetLength(0); ++i)
        {
            for (int j = 0; j < colorArr.GetLength(1); ++j)
            {
                Node node = new Node(i, j, colorArr[i, j]);
                nodeArr[i, j] = node;
                list.Add(node);
            }
        }

        UTIL.ShuffleList(list);

        int number = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            // 닫힌 곳이라면 실패!
            var node = list[i];
            if (node.State == Node.STATE.CLOSE)
                continue;

            // 선 노드라고 체크
            node.State = Node.STATE.CLOSE;

            StitchLine stitchLine = new StitchLine();
            // Line numbers start at 1 and follow creation order.
            stitchLine.Number = ++number;
            stitchLine.Color = node.Color;
            stitchLine.StartPoint = node.Position;
            stitchLine.Path.Add(stitchLine.StartPoint);

            // The integer Random.Range excludes its maximum, so this gives 10 or 11 extension
            // steps, meaning at most 11 or 12 cells per line.
            int nodeCount = Random.Range(_minStitchNode, _maxStitchNode);
            for (int j = 0; j < nodeCount; ++j)
            {
                // Path[j] is always the last cell added, because each step either appends one cell
                // or breaks. The walk never backtracks and stops at the first dead end.
                var curNode = nodeArr[stitchLine.Path[j].row, stitchLine.Path[j].col];
                var findingNode = GetNextNode(curNode);
                if (findingNode == null)
                    break;

                findingNode.State = Node.STATE.CLOSE;
                stitchLine.Path.Add(findingNode.Position);
            }

            // When the start cell had no open neighbour, the end point equals the start point.
            stitchLine.EndPoint = stitchLine.Path[stitchLine.Path.Count - 1];

            stitchLines.Add(stitchLine);
        }

        return stitchLines;
    }

    public Node GetNextNode(Node curNode)
    {
        // Shuffles a copy so that the shared GridPoint.DirectionPoint order is left unchanged.
        var copy = new GridPoint[GridPoint.DirectionPoint.Length];
        System.Array.Copy(GridPoint.DirectionPoint, copy, GridPoint.DirectionPoint.Length);
        UTIL.ShuffleArray(copy);
        
        for (int i = 0; i < copy.Length; ++i)
        {
            var point = curNode.Position + copy[i];

            // Neighbours outside the grid on either side are skipped.
            if (point.row < 0 || point.col < 0)
                continue;

            if (point.row >= nodeArr.GetLength(0) || point.col >= nodeArr.GetLength(1))
                continue;

            var node = nodeArr[point.row, point.col];

            if (node.Color != curNode.Color)
                continue;

            if (node.State == Node.STATE.CLOSE)
                continue;

            // The first valid neighbour in shuffled order is returned, which makes the choice
            // random. The caller closes it.
            return node;
        }

        return null;
    }
}
