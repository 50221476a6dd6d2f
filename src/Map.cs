using UnityEngine;

public class Map : MonoBehaviour
{
    /// <summary>
    /// The top of the highest block whose collider covers the cell (x, z), or 0 where none does.
    /// </summary>
    public float GetMaxY(int x, int z)
    {
        float maxY = float.MinValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Collider block = transform.GetChild(i).GetComponent<Collider>();
            if (block != null && x >= block.bounds.min.x && x <= block.bounds.max.x && z >= block.bounds.min.z && z <= block.bounds.max.z)
                maxY = Mathf.Max(maxY, block.bounds.max.y);
        }
        return maxY == float.MinValue ? 0 : maxY;
    }
}
