/*
 * Scatters a list of transforms over a grid of cells centred on the origin, leaving out cells near
 * the player and never putting two objects in one cell. Place rebuilds the grid and removes the
 * near cells. It then gives each object a random free cell and records it in positions. With
 * calcOnly set, placements are only recorded, not applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGRandomPlacer
{
    public List<Transform> objects;
    private int rows;
    private int cols;

    public float minDistanceToPlayer = 3f;
    public Vector2 screenSize = new Vector2(6f, 12f);
    public float cellWidth = 3f;

    private Dictionary<Vector2, Transform> cells = new Dictionary<Vector2, Transform>();
    public Dictionary<Transform, Vector2> positions = new Dictionary<Transform, Vector2>();

    public void Place(bool calcOnly = false)
    {
        cells.Clear();
        positions.Clear();

        // With the defaults 6 by 12 and cellWidth 3, there are 2 columns and 4 rows and offsets of
        // 3 and 6, so cell x values are -3 and 0 and y values run -6, -3, 0, 3.
        rows = Mathf.RoundToInt(screenSize.y / cellWidth);
        cols = Mathf.RoundToInt(screenSize.x / cellWidth);
        float offSetX = cols * cellWidth / 2;
        float offSetY = rows * cellWidth / 2;

        // Create grid cell
        for (int j = 0; j < rows; j++)
        {
            for (int i = 0; i < cols; i++)
            {
                cells.Add(new Vector2((i * cellWidth - offSetX), (j * cellWidth - offSetY)), null);
            }
        }

        // Remove all cells near current player.
        List<Vector2> posCells = new List<Vector2>(cells.Keys);
        Vector2 plyPos = PlayerController.Instance.transform.position;
        List<Vector2> nearCells = new List<Vector2>();
        foreach (Vector2 pos in posCells)
        {
            // Compares squared distances to skip a square root. With minDistanceToPlayer 3, any
            // cell point within 3 units of the player is excluded.
            if ((plyPos - pos).sqrMagnitude < minDistanceToPlayer * minDistanceToPlayer) nearCells.Add(pos);
        }
        foreach (Vector2 pos in nearCells)
        {
            posCells.Remove(pos);
        }

        // Randomly place objects in available cells
        foreach (Transform obj in objects)
        {
            Vector2 pos = posCells.GetRandomElement();
            if (!calcOnly) obj.position = pos;
            positions.Add(obj, pos);
            cells[pos] = obj;
            // Removing the used cell means no later object can land on it.
            posCells.Remove(pos);
        }
    }
}
