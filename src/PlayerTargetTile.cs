/*
 * Finds the grid tile a short distance ahead of the player each frame and moves a highlight
 * renderer onto it. The result is exposed as CurrentTile for grabbing, dropping and facing. The
 * probe point is the player's position pushed Range along LastWalkDirection and flattened to
 * TileHeight, then tested with a small sphere overlap on the tile layer. The highlight is
 * unparented in Start, so it stays on the grid rather than following the player.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class PlayerTargetTile : MonoBehaviour
{
    public PlayerActor Actor;
    [FormerlySerializedAs("TargetTileTransform")] public Renderer TargetTileGameObject;
    public LayerMask TileLayerMask;
    public GridTile CurrentTile;
    public float Range = 0.5f;
    public float TileSize = 1f;
    public float TileHeight = 0.005f;

    private Vector3 computedPosition;
    private PlayerInputs inputs;
    private PlayerMovement movement;
    private Transform thisTransform;

    private void Start()
    {
        // Accessing .material gives this renderer its own material instance, so tinting leaves the
        // shared asset unchanged.
        TargetTileGameObject.material.color = Color.white;
        thisTransform = transform;
        inputs = Actor.Inputs;
        movement = Actor.Movement;
        TargetTileGameObject.transform.parent = null;
        TargetTileGameObject.transform.localScale = Vector3.one * TileSize;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(computedPosition, 0.25f);
    }

    private void LateUpdate()
    {
        // While inputs are locked, CurrentTile and the highlight keep their last values.
        if (Actor.Inputs.lockInputs) return;

        // With Range 0.5 and the player at (2,1,3) facing +x, the probe lands at (2.5, 0.005, 3).
        computedPosition = thisTransform.position + movement.LastWalkDirection * Range;
        computedPosition.y = TileHeight;
        var tilesCollider = Physics.OverlapSphere(computedPosition, 0.05f, TileLayerMask);

        // When no tile is under the probe, CurrentTile keeps the previous tile instead of
        // clearing.
        if (tilesCollider.Length != 0)
        {
            // Only the first overlap is used, and its collider must sit on an object carrying
            // GridTile.
            var gridCell = tilesCollider[0].GetComponent<GridTile>();
            var gridCellTransform = gridCell.transform;
            var gridCellPosition = gridCellTransform.position;
            gridCellPosition.y = TileHeight;
            TargetTileGameObject.transform.position = gridCellPosition;
            CurrentTile = gridCell;
        }
    }

    public void BlinkTargetTile()
    {
        StartCoroutine(Blink());
    }

    IEnumerator Blink()
    {
        TargetTileGameObject.material.color = Color.red;
        yield return new WaitForSeconds(0.3f);
        TargetTileGameObject.material.color = Color.white;
    }
}
