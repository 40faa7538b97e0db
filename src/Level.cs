using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board. Its jewels, and the pooled bombs, are the Jewel objects below it, each standing in the
/// cell its column and row name.
/// </summary>
public class Level : MonoBehaviour
{
    public int Columns = 8;
    public int Rows = 8;
    /// <summary>
    /// One code per cell, row by row from row 0; 0 is no cell.
    /// </summary>
    public int[] MapCodes;
    Ghost[] ghosts;

    void Awake()
    {
        ghosts = new Ghost[Columns * Rows];
    }

    bool IsInside(int column, int row)
    {
        return column >= 0 && row >= 0 && column < Columns && row < Rows;
    }

    public int GetLevelMapCodeAtLocation(int column, int row)
    {
        return IsInside(column, row) ? MapCodes[row * Columns + column] : 0;
    }

    public void setLevelMapCodeAtLocation(int code, int column, int row)
    {
        MapCodes[row * Columns + column] = code;
    }

    public Ghost GetGhost(int column, int row)
    {
        return IsInside(column, row) ? ghosts[row * Columns + column] : null;
    }

    /// <summary>
    /// A null ghost frees the cell.
    /// </summary>
    public void SetGhostLocation(Ghost ghost, int column, int row)
    {
        ghosts[row * Columns + column] = ghost;
    }

    /// <summary>
    /// The active jewel standing in the cell; null outside the board or where there is none.
    /// </summary>
    public Jewel GetJewel(int column, int row)
    {
        foreach (Jewel jewel in Jewels())
        {
            if (jewel.column == column && jewel.row == row)
            {
                return jewel;
            }
        }
        return null;
    }

    /// <summary>
    /// The colour of a random plain jewel on the board.
    /// </summary>
    public string GetRandomJewelColor()
    {
        List<Jewel> plain = Jewels().FindAll(j => !j.IsBomb && !j.IsFruit && !j.IsDestroyed);
        return plain.Count == 0 ? null : plain[Random.Range(0, plain.Count)].tag;
    }

    List<Jewel> Jewels()
    {
        List<Jewel> jewels = new List<Jewel>();
        foreach (Transform child in transform)
        {
            Jewel jewel = child.GetComponent<Jewel>();
            if (jewel && jewel.gameObject.activeSelf)
            {
                jewels.Add(jewel);
            }
        }
        return jewels;
    }
}
