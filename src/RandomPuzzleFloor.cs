/*
 * Builds a floor strip from randomly chosen puzzle-piece prefabs. The pieces are laid left to
 * right under a child named "Collider", and a seeded System.Random drives every choice, so one
 * seed yields one layout. Gaps are left at random according to gapChance. The pieces are then
 * shifted vertically: one keeps its base height, one may be raised and the rest may be lowered,
 * all within minY. Setting a new non-zero seed after the object exists tears down the old pieces
 * and colliders and generates the floor again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomPuzzleFloor : Floor
{
    /// <summary>
    /// Exclusive upper bound for the raised piece's roll, so its offset is drawn from minY up to
    /// -1.
    /// </summary>
    private const int _MAX_Y = 0;
    /// <summary>
    /// Added to the negated puzzleHeight to place each piece's bottom scaffold; with puzzleHeight
    /// 10 the scaffold sits 7 units below its piece.
    /// </summary>
    private const float _BOTTOM_PART_Y_OFFSET = 3f;
    
    private int _seed;
    /// <summary>
    /// These defaults give a width of 6 until floorWidth is set.
    /// </summary>
    private int _minX = -3;
    private int _maxX = 3;
    private string[] _floorResources;

    public float puzzleHeight;
    public float gapChance;
    public int minY;

    public RandomPuzzleFloor(
        int seedIn,
        float height,
        float gapChanceIn,
        int minYIn,
        int floorWidthIn,
        GameObject startParent = null
    ) : base( startParent )
    {
        seed = seedIn;
        puzzleHeight = height;
        gapChance = gapChanceIn;
        minY = minYIn;
        floorWidth = floorWidthIn;

        _floorResources = new string[] { "FLOOR_PUZZLE_PIECE_01", "FLOOR_PUZZLE_PIECE_02", "FLOOR_PUZZLE_PIECE_03" };
    }

    public int seed
    {
        get { return _seed; }
        set { _SetSeed( value ); }
    }

    public int floorWidth
    {
        get { return _maxX - _minX; }
        set { _SetFloorWidth( value ); }
    }

    protected override void _Init()
    {
        // Generated before the base initialization, so the "Collider" child and its pieces already
        // exist when that initialization runs.
        _GenerateFloor();
        base._Init();
    }

    private void _ReplaceFloor()
    {
        // Colliders are unregistered first. DestroyImmediate removes the old children at once, so
        // the new "Collider" child is the only one _UpdateColliders can find afterwards.
        if ( _gameObject.transform.childCount > 0 )
        {
            _ClearColliders();
            GameObject[] childGameObjects = WBTools.GetChildGameObjects( _gameObject );
            foreach ( GameObject childGameObject in childGameObjects )
            {
                GameObject.DestroyImmediate( childGameObject );
            }
        }

        _GenerateFloor();
        _UpdateColliders();
    }

    private void _GenerateFloor()
    {
        // A zero seed produces no pieces. _SetSeed never stores zero, so only the initial value
        // can be zero.
        if (_seed == 0)
            return;
        
        // This local counts the columns filled so far and shadows the property, which is read as
        // this.floorWidth.
        int floorWidth = 0;
        int puzzlePartWidth = 0;

        System.Random rnd = new System.Random( seed );

        GameObject colliderRoot = new GameObject();
        colliderRoot.name = "Collider";
        colliderRoot.transform.parent = _gameObject.transform;
        colliderRoot.transform.localPosition = Vector3.zero;

        float pieceX = (float) _minX;

        // contains the placed puzzle pieces. We need this so we can move an
        // arbitrary one up or down later.
        List<GameObject> puzzlePieces = new List<GameObject>();
        
        // Each pass fills either one whole piece or a single empty column. A piece is placed when
        // the roll from 0 to 99 exceeds 100 × gapChance (with gapChance 0.3, rolls 31 to 99), or
        // when only the last column remains and nothing has been placed yet.
        while ( floorWidth < this.floorWidth )
        {
            // randomly decide if floor puzzle piece should be placed, or left empty
            if ( rnd.Next( 100 ) > ( 100f * gapChance ) || floorWidth + 1 >= this.floorWidth && puzzlePieces.Count == 0)
            {
                GameObject puzzlePiece = null;
                string floorResource;
                // Pieces are drawn until one fits the remaining width; one that overhangs is
                // destroyed and another is drawn. Width is the collider's full width rounded to
                // whole units.
                do
                {
                    if ( puzzlePiece != null )
                    {
                        GameObject.DestroyImmediate( puzzlePiece );
                        puzzlePiece = null;
                        puzzlePartWidth = 0;
                    }

                    // choose random floor puzzle piece
                    floorResource = _floorResources[rnd.Next( 0, _floorResources.Length )];
                    puzzlePiece = Singleton<ResourceManager>.instance.InstantiateByName( floorResource );
                    puzzlePiece.transform.parent = colliderRoot.transform;
                    puzzlePartWidth = Mathf.RoundToInt( puzzlePiece.GetComponentInChildren<Collider2D>().bounds.extents.x *2 );
                } while ( floorWidth + puzzlePartWidth > this.floorWidth );

                // offset each floor part to the right
                puzzlePiece.transform.localPosition = new Vector3( pieceX, 0 );
                puzzlePieces.Add(puzzlePiece);

                // add extra scaffold under the floor piece
                Singleton<ResourceManager>.instance.InstantiateByName(
                    floorResource + "_FLOOR_PUZZLE_BOTTOM",
                    new Vector3( 0, -puzzleHeight + _BOTTOM_PART_Y_OFFSET, 0 ),
                    puzzlePiece
                );
                // pieceX and the filled width advance together, so the next piece or gap starts
                // right after this one.
                pieceX += puzzlePartWidth;
                floorWidth += puzzlePartWidth;
            }
            else
            {
                pieceX++;
                floorWidth++;
            }
        }

        // Taken before any piece is removed from the list, so the checks below refer to the number
        // of pieces placed.
        int count = puzzlePieces.Count;

        // Keep one random piece at its base height
        if (count >= 1)
        {
            int random = rnd.Next(0, puzzlePieces.Count);
            puzzlePieces.RemoveAt(random);
        }
        
        // Move some pieces up and some down
        if (count > 1 && 0 > minY)
        {
            // rnd.Next(minY, 0) returns minY to -1, and subtracting it raises the piece; with minY
            // = -2 it rises 1 or 2 units.
            int upHeight = rnd.Next(minY, _MAX_Y);
            int upPieceIndex = rnd.Next(0, puzzlePieces.Count);
            Vector3 pos = puzzlePieces[upPieceIndex].transform.localPosition;
            pos.y -= upHeight;
            puzzlePieces[upPieceIndex].transform.localPosition = pos;
            puzzlePieces.RemoveAt(upPieceIndex);
        }

        foreach (GameObject pieceToMoveDown in puzzlePieces)
        {
            // rnd.Next(minY, 1) returns minY to 0, so each remaining piece drops by up to -minY
            // units or stays put.
            int downHeight = rnd.Next(minY, 1);
            Vector3 pos = pieceToMoveDown.transform.localPosition;
            pos.y += downHeight;
            pieceToMoveDown.transform.localPosition = pos;
        }

        // Applied after all pieces and scaffolds exist, so all of them take the floor's layer.
        WBTools.SetLayerRecursively( colliderRoot, _gameObject.layer, WBTools.LayerType.ANY );
    }

    private void _SetSeed(int value)
    {
        // Zero and unchanged seeds are ignored, so setting the same seed again does not rebuild
        // the floor.
        if ( value != _seed && value != 0 )
        {
            _seed = value;

            if ( hasGameObject )
            {
                // replace floor with new sequence
                _ReplaceFloor();
            }
        }
    }

    private void _SetFloorWidth(int value)
    {
        // Splits the width around zero with flooring: 7 gives -4 to 3 and 6 gives -3 to 3, so the
        // floorWidth getter returns the value that was set.
        _minX = Mathf.FloorToInt( (float) -value / 2f );
        _maxX = Mathf.FloorToInt( (float) value / 2f );
    }
}
