using UnityEngine;

// A cell that holds one item (its child with DragAndDropItem).
public class DragAndDropCell : MonoBehaviour
{
    public enum CellType { Swap, DragOnly }
    public CellType cellType = CellType.Swap;

    // Moves firstCell's item under secondCell as its last child, and secondCell's item, if any, under firstCell.
    public void SwapItemsNew(DragAndDropCell firstCell, DragAndDropCell secondCell)
    {
        Transform firstItem = firstCell.item();
        Transform secondItem = secondCell.item();
        firstItem.parent = secondCell.transform;
        if (secondItem != null)
        {
            secondItem.parent = firstCell.transform;
        }
    }

    Transform item()
    {
        foreach (Transform child in transform)
        {
            if (child.GetComponent<DragAndDropItem>() != null)
            {
                return child;
            }
        }
        return null;
    }
}
