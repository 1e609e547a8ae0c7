/*
 * Holds one static array of three cells, shared by every item.
 */
using UnityEngine;

public class DragAndDropItem : MonoBehaviour
{
    public static DragAndDropCell[] previousCell = new DragAndDropCell[3];
}
