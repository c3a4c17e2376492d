using System.Text;
using Common;
using UnityEngine;

/// <summary>
/// Grid and isometric helpers. The isometric projection is the 2:1 one: a step along x goes right
/// and up by half, a step along y goes left and up by half.
/// </summary>
public static class HelpersUtils
{
    public static Vector3 TwoDToIso(Vector3 point)
    {
        return new Vector3(point.x - point.y, (point.x + point.y) / 2f, point.z);
    }

    public static Vector3 IsoTo2D(Vector3 point)
    {
        return new Vector3(point.y + point.x / 2f, point.y - point.x / 2f, point.z);
    }

    /// <summary>
    /// Cells are numbered row by row, so index = x + y * width; a cell outside the field gives -1.
    /// </summary>
    public static int GetIndex(int x, int y, int width, int height)
    {
        if (x < 0 || y < 0 || x >= width || y >= height)
        {
            return -1;
        }
        return x + y * width;
    }

    /// <summary>
    /// Direction on screen of a move from cell (fromX, fromY) to cell (toX, toY), taken through the
    /// isometric projection: +x is TopRight, +y is TopLeft, the same cell is Undefined.
    /// </summary>
    public static CharacterDirection GetDirection(int fromX, int fromY, int toX, int toY)
    {
        var delta = TwoDToIso(new Vector3(toX - fromX, toY - fromY, 0f));
        var direction = CharacterDirection.Undefined;
        if (delta.x < 0f)
        {
            direction |= CharacterDirection.Left;
        }
        else if (delta.x > 0f)
        {
            direction |= CharacterDirection.Right;
        }
        if (delta.y > 0f)
        {
            direction |= CharacterDirection.Top;
        }
        else if (delta.y < 0f)
        {
            direction |= CharacterDirection.Bottom;
        }
        return direction;
    }

    /// <summary>
    /// Reads UTF-8 text, skipping a byte order mark.
    /// </summary>
    public static string GetText(byte[] bytes)
    {
        var text = Encoding.UTF8.GetString(bytes);
        return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
    }
}
