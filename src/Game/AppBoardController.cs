/*
 * Runs the rules of the board of a puzzle level. A swap the game controller allows is resolved
 * at once: matching runs are cleared (each tile's property decides through UpdateWithMatch and
 * CanBeRemoved) and a match of four or more leaves a special in its place, properties beside a
 * match react to it, a removed special blasts its slots, water at a drop target leaves the
 * board, tiles fall and the top refills, until no match is left. The turn then ends for gophers
 * and popcorn. Matches that appear later, once the board has settled, are resolved too. What was
 * removed is reported to the game controller, and the level's counts and animations collect in
 * levelState.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Levels;

namespace Belsavel.Game
{
    public class AppBoardController : MonoBehaviour
    {
        /// <summary>
        /// What the board gathers during one level.
        /// </summary>
        public class LevelState
        {
            public List<TileSlot> tileSlotsForPreGameBoosts = new List<TileSlot>();
            public Dictionary<Tile.TileType, int> tileCounterGame = new Dictionary<Tile.TileType, int>();
            public List<PendingRemoval> pendingRemovals = new List<PendingRemoval>();
            public List<MatchedTiles> matchedTiles = new List<MatchedTiles>();
            public BoardAnimationList boardAnimations = new BoardAnimationList();
            public int movesMadeAtEnd;
            public int movesLeftAtEnd;
        }

        public LevelState levelState = new LevelState();
        public bool inGame;
        AppPuzzleBoard _board;
        bool _tilesEnabled = true;
        bool _spreadableBrokenThisTurn;

        public AppPuzzleBoard Board
        {
            get
            {
                if (_board == null)
                {
                    _board = gameObject.AddComponent<AppPuzzleBoard>();
                }
                return _board;
            }
        }

        public T BoardAsType<T>() where T : class
        {
            return Board as T;
        }

        AppGameController GameController
        {
            get { return AppGameController.Instance; }
        }

        public void SetupForLevel(ILevelDataMessage levelData)
        {
            levelState = new LevelState();
            inGame = false;
            Board.Build((AppLevelDataMessage)levelData);
            SetTilesEnabled(_tilesEnabled);
        }

        public void TransitionToGame()
        {
            inGame = true;
            SetTilesEnabled(true);
        }

        public void SetTilesEnabled(bool enabled)
        {
            _tilesEnabled = enabled;
            foreach (TileSlot slot in Board.AllSlots())
            {
                if (slot.HasTile())
                {
                    slot.TileObject.tileBehaviour.gameObject.SetActive(enabled);
                }
            }
        }

        /// <summary>
        /// Moves resolve at once, so the board is idle when no board animation is playing.
        /// </summary>
        public bool IsIdle()
        {
            return !levelState.boardAnimations.Animating();
        }

        public TilePrimaryPropertyVortex NearestVortexForRecipeIngredient(GameObject startingGameObject, IRecipeIngredient recipeIngredient)
        {
            TilePrimaryPropertyVortex nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (TileSlot slot in Board.AllSlots())
            {
                TilePrimaryPropertyVortex vortex = slot.HasTile() ? slot.TileObject.PrimaryProperty as TilePrimaryPropertyVortex : null;
                if (vortex != null && vortex.AcceptsIngredient(recipeIngredient))
                {
                    float distance = Vector3.Distance(startingGameObject.transform.position, slot.transform.position);
                    if (distance < nearestDistance)
                    {
                        nearest = vortex;
                        nearestDistance = distance;
                    }
                }
            }
            return nearest;
        }

        /// <summary>
        /// Lays the slots out again, one unit apart, after the screen turned.
        /// </summary>
        public void UpdateBoardForRotation()
        {
            foreach (TileSlot slot in Board.AllSlots())
            {
                slot.transform.localPosition = new Vector3(slot.column, -slot.row, 0);
            }
        }

        /// <summary>
        /// Plays the swap of two neighbouring slots as one move. Returns false, with the tiles
        /// back in place, when the controller does not allow it now or it makes no match.
        /// </summary>
        public bool Swap(TileSlot first, TileSlot second)
        {
            if (!GameController.CanCurrentlyMakeMoves() || !GameController.ValidTouch(first) || !GameController.ValidTouch(second))
            {
                return false;
            }
            if (System.Math.Abs(first.row - second.row) + System.Math.Abs(first.column - second.column) != 1 || TileSlot.HasWallBetweenAdjacentSlots(first, second))
            {
                return false;
            }
            Tile firstTile = first.TileObject;
            first.SetTile(second.TileObject);
            second.SetTile(firstTile);
            if (!GameController.ValidMove(new TileSlot[] { first, second }))
            {
                second.SetTile(first.TileObject);
                first.SetTile(firstTile);
                return false;
            }
            GameController.UpdateMovesMade();
            _spreadableBrokenThisTurn = false;
            foreach (TileSlot slot in Board.AllSlots())
            {
                TilePrimaryPropertyGopher gopher = slot.HasTile() ? slot.TileObject.PrimaryProperty as TilePrimaryPropertyGopher : null;
                if (gopher != null)
                {
                    gopher.hasMovedThisTurn = false;
                }
            }
            TypeDestroyerSwap(first, second);
            TypeDestroyerSwap(second, first);
            Resolve(first, second);
            EndTurn();
            return true;
        }

        /// <summary>
        /// A type destroyer swapped with a coloured tile clears that colour.
        /// </summary>
        void TypeDestroyerSwap(TileSlot destroyerSlot, TileSlot otherSlot)
        {
            TilePrimaryPropertySpecial special = destroyerSlot.HasTile() ? destroyerSlot.TileObject.PrimaryProperty as TilePrimaryPropertySpecial : null;
            if (special != null && special.message.specialType == SpecialTileType.TypeDestroyer && otherSlot.HasTile())
            {
                Blast(special, destroyerSlot, otherSlot.TileObject.TileColor);
            }
        }

        /// <summary>
        /// A match that appears once the board has settled (a morph takes the colour of the match
        /// beside it a frame later) is resolved without another swap.
        /// </summary>
        void Update()
        {
            if (inGame && IsIdle() && Board.FindMatches().Count > 0)
            {
                Resolve();
            }
        }

        /// <summary>
        /// Clears matches, lets tiles fall and refills until the board holds no match. A special
        /// is made at the swapped slot in a match, or else at the match's first slot.
        /// </summary>
        public void Resolve(params TileSlot[] swapped)
        {
            List<MatchedTiles> matches = Board.FindMatches();
            while (true)
            {
                foreach (MatchedTiles match in matches)
                {
                    ClearMatch(match, System.Array.Find(swapped, match.slots.Contains) ?? match.slots[0]);
                }
                swapped = new TileSlot[0];
                GameController.ProcessPendingTileRemovals();
                Fall();
                matches = Board.FindMatches();
                if (matches.Count == 0)
                {
                    break;
                }
            }
        }

        void ClearMatch(MatchedTiles match, TileSlot specialSlot)
        {
            GameController.AddMatchedTilesToBoardLevelState(match);
            SpecialTileType specialType = SpecialTypeFor(match);
            Tile kept = specialType != SpecialTileType.None && GameController.CanCreateSpecialTile(specialType) && specialSlot.HasTile() && specialSlot.TileObject.PrimaryProperty is TilePrimaryPropertyNormal ? specialSlot.TileObject : null;
            HashSet<TileSlot> neighbours = new HashSet<TileSlot>();
            foreach (TileSlot slot in match.slots)
            {
                foreach (TileSlot neighbour in Board.Neighbours(slot))
                {
                    if (!match.slots.Contains(neighbour) && !TileSlot.HasWallBetweenAdjacentSlots(slot, neighbour))
                    {
                        neighbours.Add(neighbour);
                    }
                }
            }
            foreach (TileSlot slot in match.slots)
            {
                if (slot.TileObject != kept)
                {
                    HitTile(slot, match, false);
                }
            }
            if (kept != null)
            {
                TilePrimaryPropertySpecial special = new TilePrimaryPropertySpecial();
                special.SetupWithMessage(new TilePrimaryPropertySpecialMessage() { tileColor = match.color, specialType = specialType });
                ITilePrimaryProperty previous = kept.PrimaryProperty;
                kept.PrimaryProperty = special;
                kept.TileColor = specialType == SpecialTileType.TypeDestroyer ? Tile.Color.None : match.color;
                special.SetupGameObject(kept, previous);
            }
            foreach (TileSlot neighbour in neighbours)
            {
                Tile tile = neighbour.TileObject;
                if (tile != null && tile.PrimaryProperty.AffectedByAdjacentMatch(neighbour))
                {
                    tile.AdjacentMatchColor = match.color;
                    tile.PrimaryProperty.UpdateWithAdjacentMatch(tile, 0);
                    if (tile.PrimaryProperty.CanBeRemoved())
                    {
                        RemoveTile(neighbour, null, false);
                    }
                }
            }
        }

        /// <summary>
        /// Five or more in a line make a type destroyer, crossing lines (an L or a T) a cross
        /// blaster, four in a row a column blaster and four in a column a row blaster.
        /// </summary>
        static SpecialTileType SpecialTypeFor(MatchedTiles match)
        {
            HashSet<int> rows = new HashSet<int>();
            HashSet<int> columns = new HashSet<int>();
            foreach (TileSlot slot in match.slots)
            {
                rows.Add(slot.row);
                columns.Add(slot.column);
            }
            if (rows.Count > 1 && columns.Count > 1)
            {
                return SpecialTileType.CrossBlaster;
            }
            if (match.slots.Count >= 5)
            {
                return SpecialTileType.TypeDestroyer;
            }
            if (match.slots.Count == 4)
            {
                return rows.Count == 1 ? SpecialTileType.ColumnBlaster : SpecialTileType.RowBlaster;
            }
            return SpecialTileType.None;
        }

        void HitTile(TileSlot slot, MatchedTiles match, bool blast)
        {
            Tile tile = slot.TileObject;
            if (tile == null)
            {
                return;
            }
            tile.PrimaryProperty.UpdateWithMatch(tile, match, 0);
            if (tile.PrimaryProperty.CanBeRemoved())
            {
                RemoveTile(slot, match, blast);
            }
        }

        void RemoveTile(TileSlot slot, MatchedTiles match, bool blast)
        {
            Tile tile = slot.TileObject;
            ITilePrimaryProperty property = tile.PrimaryProperty;
            List<Tile.TileType> types = property.TypesForQuestCounts();
            if (types != null)
            {
                foreach (Tile.TileType type in types)
                {
                    levelState.tileCounterGame[type] = levelState.tileCounterGame.GetValueOrDefault(type) + 1;
                }
            }
            if (property is TilePrimaryPropertySpreadable)
            {
                _spreadableBrokenThisTurn = true;
            }
            GameController.AddPendingRemoval(slot, match, property);
            slot.TileObject = null;
            tile.Destroy(true, blast);

            TilePrimaryPropertySpecial special = property as TilePrimaryPropertySpecial;
            if (special != null && (match == null || match.activatingSpecial != special.specialTile))
            {
                Blast(special, slot, special.TileColor());
            }
        }

        /// <summary>
        /// Sets off a special at its slot: every slot it reaches whose tile the special's kind
        /// affects is hit as one match.
        /// </summary>
        void Blast(TilePrimaryPropertySpecial special, TileSlot origin, Tile.Color color)
        {
            MatchedTiles blast = new MatchedTiles() { activatingSpecial = special.specialTile, color = special.TileColor() };
            foreach (TileSlot slot in special.specialTile.AffectedSlots(Board, origin, color))
            {
                if (slot == origin || (slot.HasTile() && slot.TileObject.PrimaryProperty.AffectedBySpecialTileType(special.specialTile.Type)))
                {
                    blast.slots.Add(slot);
                }
            }
            GameController.AddMatchedTilesToBoardLevelState(blast);
            foreach (TileSlot slot in blast.slots)
            {
                HitTile(slot, blast, true);
            }
        }

        /// <summary>
        /// Tiles that can fall drop into empty slots below them, new plain tiles enter at the top,
        /// and water resting on a drop target leaves the board; repeated until nothing moves. Then
        /// the tiles that fell land.
        /// </summary>
        void Fall()
        {
            HashSet<Tile> fallen = new HashSet<Tile>();
            bool moved = true;
            while (moved)
            {
                moved = false;
                for (int row = Board.height - 2; row >= 0; row--)
                {
                    for (int column = 0; column < Board.width; column++)
                    {
                        TileSlot slot = Board.SlotAt(row, column);
                        TileSlot below = Board.SlotAt(row + 1, column);
                        if (slot.HasTile() && !below.HasTile() && slot.TileObject.PrimaryProperty.CanFall())
                        {
                            Tile tile = slot.TileObject;
                            tile.PrimaryProperty.StartFall();
                            fallen.Add(tile);
                            slot.TileObject = null;
                            below.SetTile(tile);
                            moved = true;
                        }
                    }
                }
                for (int column = 0; column < Board.width; column++)
                {
                    TileSlot top = Board.SlotAt(0, column);
                    if (!top.HasTile())
                    {
                        Board.PlaceNewTile(top, Board.RandomTile());
                        moved = true;
                    }
                }
                foreach (TileSlot slot in Board.AllSlots())
                {
                    if (slot.HasTile() && slot.TileObject.PrimaryProperty is TilePrimaryPropertyFallingObstacle && slot.properties.ContainsKey(TileSlotPropertyType.DropTarget))
                    {
                        GameController.AddThirstyAnimation(null, slot);
                        RemoveTile(slot, null, false);
                        moved = true;
                    }
                }
                GameController.ProcessPendingTileRemovals();
            }
            foreach (TileSlot slot in Board.AllSlots())
            {
                if (slot.HasTile() && fallen.Contains(slot.TileObject))
                {
                    slot.TileObject.PrimaryProperty.EndFall();
                }
            }
        }

        /// <summary>
        /// Gophers take their turn; when no popcorn was broken this turn, one popcorn grows into
        /// the neighbour it wants most. Every popcorn is then whole again.
        /// </summary>
        void EndTurn()
        {
            List<TileSlot> spreadables = new List<TileSlot>();
            foreach (TileSlot slot in Board.AllSlots())
            {
                TilePrimaryPropertyGopher gopher = slot.HasTile() ? slot.TileObject.PrimaryProperty as TilePrimaryPropertyGopher : null;
                if (gopher != null)
                {
                    if (gopher.CanMove())
                    {
                        gopher.StartDigOut();
                    }
                    gopher.DoEndTurnAction();
                }
                if (slot.HasTile() && slot.TileObject.PrimaryProperty is TilePrimaryPropertySpreadable)
                {
                    spreadables.Add(slot);
                }
            }
            if (!_spreadableBrokenThisTurn)
            {
                TileSlot target = null;
                int bestPriority = 0;
                foreach (TileSlot from in spreadables)
                {
                    foreach (TileSlot to in Board.Neighbours(from))
                    {
                        int priority = ((TilePrimaryPropertySpreadable)from.TileObject.PrimaryProperty).SpreadFromToPriority(from, to);
                        if (priority > bestPriority)
                        {
                            bestPriority = priority;
                            target = to;
                        }
                    }
                }
                if (target != null)
                {
                    target.TileObject.Destroy(false, false);
                    target.TileObject = null;
                    Board.PlaceNewTile(target, new Tile(Tile.Color.None, new TilePrimaryPropertySpreadable() { spawnWhenSetup = true }));
                    spreadables.Add(target);
                }
            }
            foreach (TileSlot slot in spreadables)
            {
                ((TilePrimaryPropertySpreadable)slot.TileObject.PrimaryProperty).Reset();
            }
        }
    }
}
