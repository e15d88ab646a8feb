/*
 * Records what occupies one grid tile, a hole or an interactable item, and derives whether the
 * tile is free.
 */
using UnityEngine;

[SelectionBase]
public class GridTile : MonoBehaviour
{
    public GroundHole Hole;
    public InteractableItem Interactable;

    public bool IsFree => Hole == null && Interactable == null;
    public bool HasHole => Hole != null;
}
