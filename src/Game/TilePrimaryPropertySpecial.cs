/*
 * Wraps one special board piece (column, row, cross blaster, bomb or type destroyer) that keeps
 * its colour and type in a protobuf message. SetupWithMessage has to run first: it copies the
 * message and builds the matching SpecialTile, which later calls read. SetupGameObject then loads
 * the prefab for that colour and type into a holder object under the tile, and DestroyGameObject
 * hands it back to the object pool. A nested recipe ingredient answers recipe and flying-image
 * questions from the same message and SpecialTile.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Audio;
using Belsavel.Core.Assets;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Belsavel.Game {
public class TilePrimaryPropertySpecial : ITilePrimaryProperty {
	public TilePrimaryPropertySpecialMessage message;
	public SpecialTile specialTile;
	
	// GameObject Rendering
	private GameObject gameObject;
	/// <summary>
	/// Prefab instance placed under gameObject by the load callback; it is also the object handed
	/// to the pool when the piece is destroyed.
	/// </summary>
	private GameObject _tileGameObject;
	private GameObject _overlayGameObject;
  /// <summary>
  /// Prefab name chosen in SetupGameObject and reused as the pool key in DestroyGameObject, so
  /// pooled copies go back under the name they were loaded with.
  /// </summary>
  private string _fileName;
  private string _overlayFileName;

	// Special Effects
	List<ParticleDescriptor> _removalParticles;
  
	public TilePrimaryPropertyType PropertyType() {
		return TilePrimaryPropertyType.Special;
	}

	public string PieceMatchParticleName() {
		return AssetRegistry.Instance.GetAssetName("PIECE_MATCH_" + (int)message.tileColor);
	}

	public List<ParticleDescriptor> RemovalParticles {
		get {
			if ( _removalParticles == null ) {
				_removalParticles = new List<ParticleDescriptor>();

				switch (specialTile.Type) {
				case SpecialTileType.ColumnBlaster:
					break;
				case SpecialTileType.RowBlaster:
					break;
				case SpecialTileType.Bomb:
					break;
				case SpecialTileType.CrossBlaster:
					break;
				}
			}

			return _removalParticles;
		}
	}
	
	#region Sounds
	public string LandingSFXName {
		get {
			return "sfx_board_piece_fall.wav";
		}
	}
	#endregion

	#region ITileRecipeIngredient
  private RecipeIngredientSpecial _recipeIngredient;
	/// <summary>
	/// Built on first access and holds the message and SpecialTile present at that moment, so it
	/// must not be read before SetupWithMessage; a later SetupWithMessage does not reach an
	/// ingredient that is already built.
	/// </summary>
	public IRecipeIngredient RecipeIngredient {
		get {
			if ( _recipeIngredient == null ) {
				// _recipeIngredient should be allocated after the recipe ingredient constructor
				_recipeIngredient = new RecipeIngredientSpecial();
				_recipeIngredient.message = message;
				_recipeIngredient.specialTile = specialTile;
			}
			return _recipeIngredient;
		}
	}

	class RecipeIngredientSpecial : IRecipeIngredient {
		public TilePrimaryPropertySpecialMessage message;
		public SpecialTile specialTile;

		public Recipe.RecipeType VortexRecipeType {
			get {
				// The colour is shifted down by one and then back up, so the recipe number equals
				// the colour number: colour 3 gives colour index 2, then recipe type 3.
				int colorIndex = (int)message.tileColor - 1;
				return (Recipe.RecipeType)(1 + colorIndex);
			}
		}

		public bool FulfillsRecipe(Recipe.RecipeType recipeType) {
			int recipe = (int)recipeType;

			// First, check to see if we have a colored special that matches our color
			if (specialTile.Type != SpecialTileType.TypeDestroyer && recipe == (int)message.tileColor && recipe <= 6) {
				return true;
			}

			// Second, check to see if we have some sort of item that fulfills our recipe
			switch ( specialTile.Type ) {
			case SpecialTileType.ColumnBlaster:
				return recipeType == Recipe.RecipeType.RecipeTypeSpecialTileMin || recipe - (int)Recipe.RecipeType.RecipeTypeSpecialTileMin == (int)TileColor();
			case SpecialTileType.RowBlaster:
				return recipeType == Recipe.RecipeType.RecipeTypeSpecialTile4ColumnAny || recipe - (int)Recipe.RecipeType.RecipeTypeSpecialTile4ColumnAny == (int)TileColor();
			case SpecialTileType.Bomb:
				return recipeType == Recipe.RecipeType.RecipeTypeSpecialTile4SquareAny || recipe - (int)Recipe.RecipeType.RecipeTypeSpecialTile4SquareAny == (int)TileColor();
			case SpecialTileType.CrossBlaster:
				return recipeType == Recipe.RecipeType.RecipeTypeSpecialTile5CrossAny || recipe - (int)Recipe.RecipeType.RecipeTypeSpecialTile5CrossAny == (int)TileColor();
			case SpecialTileType.TypeDestroyer:
				return recipeType == Recipe.RecipeType.RecipeTypeSpecialTile5Row;
			}

			return false;
		}

    private Tile.Color TileColor() {
      return message.specialType == SpecialTileType.TypeDestroyer ? Tile.Color.None : message.tileColor;
    }

		public string FlyingIngredientImage {
			get {
        Recipe.RecipeType baseRecipe = Recipe.RecipeType.RecipeTypeNone;
				switch (message.specialType) {
				case SpecialTileType.ColumnBlaster:
					baseRecipe = Recipe.RecipeType.RecipeTypeSpecialTileMin;
					break;
				case SpecialTileType.RowBlaster:
					baseRecipe = Recipe.RecipeType.RecipeTypeSpecialTile4ColumnAny;
					break;
				case SpecialTileType.CrossBlaster:
					baseRecipe = Recipe.RecipeType.RecipeTypeSpecialTile5CrossAny;
					break;
				case SpecialTileType.Bomb:
					baseRecipe = Recipe.RecipeType.RecipeTypeSpecialTile4SquareAny;
					break;
				default:
					return null;
				}

        Tile.Color tileColor = TileColor();
        if (tileColor == Tile.Color.None) {
          return null;
        }
        // The base recipe is offset by the colour number, e.g. a bomb of colour 2 gives
        // RecipeTypeSpecialTile4SquareAny plus 2. A type destroyer, or a piece without a colour,
        // has no image and yields null.
        Recipe.RecipeType recipeType = (Recipe.RecipeType)((int) baseRecipe + (int) tileColor);
				return Recipe.IngredientImage(Recipe.RecipeState.RecipeStateNone, recipeType);
			}
		}
	}
	#endregion
	
	public void SetupWithMessage(ProtobufMessage msg) {
		// Copies the incoming message rather than holding the caller's one. A special type with no
		// case here leaves specialTile unchanged.
		message = new TilePrimaryPropertySpecialMessage( (TilePrimaryPropertySpecialMessage)msg );
		
		switch (message.specialType) {
		case SpecialTileType.ColumnBlaster:
			specialTile = new SpecialTileColumnBlaster();
			break;
		case SpecialTileType.RowBlaster:
			specialTile = new SpecialTileRowBlaster();
			break;
		case SpecialTileType.CrossBlaster:
			specialTile = new SpecialTileCrossBlaster();
			break;
		case SpecialTileType.TypeDestroyer:
			specialTile = new SpecialTileTypeDestroyer();
			break;
		case SpecialTileType.Bomb:
			specialTile = new SpecialTileBomb();
			break;
		}		
	}

	public void SetupGameObject(Tile tile, ITileProperty previousPrimaryProperty) {
		// Destroy the one that possibly already exists
		DestroyGameObject();
      _fileName = FileName(message.tileColor, message.specialType);
      if (_fileName == null) {
        return;
      }
      
	    // Builds the chain tile → "Displacement" (with a Displacement component) → holder →
	    // prefab, so displacement moves the piece without touching the tile's own transform.
	    this.gameObject = new GameObject();
	    var displacementObject = new GameObject("Displacement");
	    displacementObject.AddComponent<Displacement>();

	    if (displacementObject && this.gameObject) {
	      displacementObject.transform.SetParent(tile.tileBehaviour.transform, false);
	      this.gameObject.transform.SetParent(displacementObject.transform, false);
	    }
        
      PrefabLoader.InstantiateOnObject(this.gameObject, _fileName, loadedObject => {
        loadedObject.SetSortingLayerInChildren("SpecialTileParticles");
        _tileGameObject = loadedObject;
        // The previous property's visuals are destroyed only inside the load callback, after the
        // new prefab has arrived.
        if (previousPrimaryProperty != null) {
          previousPrimaryProperty.DestroyGameObject();
        }
		});
      
      PrefabLoader.InstantiateOnObject(this.gameObject, "SpecialCreation", loadedObject => {
        _overlayGameObject = loadedObject;
      });
	}
	
	string FileName( Tile.Color tileColor, SpecialTileType specialTileType ) {
    // Coloured specials look up their colour number in a per-type map, and TryGetValue leaves null
    // when the colour has no entry. The type destroyer uses one prefab whatever its colour, and
    // any other type returns null.
    var prefabs = GameContextModel<AppConstantsMessage, AppConstants>.Instance.TilePrefabs;
    string filename = null;
    switch (specialTileType) {
      case SpecialTileType.ColumnBlaster:
        prefabs.columnBlasterTiles.data.TryGetValue((int) tileColor, out filename);
        break;
      case SpecialTileType.RowBlaster:
        prefabs.rowBlasterTiles.data.TryGetValue((int) tileColor, out filename);
        break;
      case SpecialTileType.CrossBlaster:
        prefabs.crossBlasterTiles.data.TryGetValue((int) tileColor, out filename);
        break;
      case SpecialTileType.TypeDestroyer:
        filename = prefabs.typeDestroyerTile;
        break;
      case SpecialTileType.Bomb:
        prefabs.bombTiles.data.TryGetValue((int) tileColor, out filename);
        break;
    }

    return filename;
	}
	
	public void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false) {
		if (this.gameObject == null) { return; }

     // Both prefabs go back to the pool under the same names they were loaded with, once only.
     // Without a pool they are not handed anywhere, and the Displacement root with the holder is
     // destroyed after this either way.
     if (Singleton<ObjectPool>.Instance != null) {
			Singleton<ObjectPool>.Instance.AddObject( _tileGameObject, _fileName, 5 );
      Singleton<ObjectPool>.Instance.AddObject(_overlayGameObject, "SpecialCreation", 1);
     }
    _tileGameObject = null;
    _overlayGameObject = null;
 
    Object.Destroy(this.gameObject.transform.parent.gameObject);
    this.gameObject = null;

    if (shouldScore) {
        ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.Special);
    }
	}

	public ProtobufMessage MessageCopy() {
		return new TilePrimaryPropertySpecialMessage( message );
	}
 
	public bool UpdateWithMatch( Tile t, MatchedTiles match, float delay) {
	  return true;
  }

	public void UpdateWithAdjacentMatch( Tile t, float delay ) {
	}

	public bool CanBeRemoved() {
		return true;
	}

	public bool CanFall() {
		return true;
	}

	public bool CanBeSwapped() {
		return true;
	}

	public bool CanMatchWith(Tile t) {
		// A type destroyer never matches; every other special matches only a tile of its own
		// colour.
		switch (message.specialType) {
		case SpecialTileType.TypeDestroyer:
			return false;
		}
		
    if (message.tileColor != t.TileColor) {
      return false;
    }

		return true;
	}

	public bool AffectedByBoost(BonusType bonusType) {
		return true;
	}

  public bool AffectedBySpecialTileType(SpecialTileType specialTileType) {
    return specialTile.AffectedBySpecialTile(specialTileType);
  }

	public bool AffectedBySpecialSwapType(SpecialSwapType swapType) {
		return true;
	}

	public bool Reshufflable() {
		return false;
	}
	
	public bool AffectedByAdjacentMatch(TileSlot slot = null) {
		return false;
	}
	
  public bool FulfillsRecipeByLayer() {
	  return false;
  }

	public int NumberOfLayers() {
		return 1;
	}

	public bool PreventsScroll() {
		return false;
	}

	public void StartFall() {
	}

	public void EndFall() {
	}
	
	public int AffectedBySpreadableWithPriority() {
		// The type destroyer reports priority 3 and every other special reports 2; a spreadable
		// reports 0 for itself.
		switch ( specialTile.Type ) {
		case SpecialTileType.TypeDestroyer:
			return 3;
		default:
			return 2;
		}
	}
	
  public List<Tile.TileType> TypesForQuestCounts() {
	  var types = new List<Tile.TileType>();
	  types.Add((Tile.TileType)TileColor());
	  // The first entry is the colour read as a tile type, which is None for a type destroyer.
	  types.Add( (Tile.TileType)message.specialType + 1000 );  // just a way to create an int that will not match tile types
	  return types;
  }
  
  public Tile.Color TileColor() {
    return message.specialType == SpecialTileType.TypeDestroyer ? Tile.Color.None : message.tileColor;
  }
  
  public void SetGameObjectActive(bool active) {
    // Needs SetupGameObject to have built the holder; gameObject is null before that and after
    // DestroyGameObject.
    this.gameObject.SetActive(active);
  }

  public void TileActivationDidChange(bool active) {}
}
}
