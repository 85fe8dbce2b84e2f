/*
 * Makes a spreading obstacle that cannot fall, swap or match. A match on it or next to it sets a
 * broken flag, and only then can it be removed; Reset clears the flag again. Its visual is a
 * prefab from the property-tile map under key 13. The animator is captured when the load finishes,
 * so Spawn does nothing until then. SpreadFromToPriority tells how strongly it wants to grow into
 * a neighbouring slot, using the target's own priority.
 */
using UnityEngine;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Audio;
using Belsavel.Core.Assets;

namespace Belsavel.Game {
public class TilePrimaryPropertySpreadable : ITilePrimaryProperty {
	
	public GameObject gameObject;
	public GameObject gameObject2;
	private GameObject _tileGameObject;
	private Animator _animator;
	private bool _broken;
  /// <summary>
  /// Read inside the load callback, so setting it any time before the prefab finishes loading still
  /// plays the spawn animation and sound.
  /// </summary>
  public bool spawnWhenSetup;
    
  private string[] _spawnState = new string[]{"popcorn1_spawn", "popcorn2_spawn", "popcorn3_spawn"};
  /// <summary>
  /// Must match the length of _spawnState, since it bounds the random index into it.
  /// </summary>
  int kSpreadableAnimationTypes = 3;
    
  private MeshRenderer _renderer;
  private MeshRenderer Renderer {
    get {
      // Looked up once, after the holder exists, and then cached.
      if(this._renderer == null && this.gameObject != null) {
        this._renderer = this.gameObject.GetComponentInChildren<MeshRenderer>();
      }
      return this._renderer;
    }
  }
    
  public static string IngredientImage(Tile.Color tileColor) {
    return "popcorn_ui.png";
  }
  
  public TilePrimaryPropertyType PropertyType() {
    return TilePrimaryPropertyType.Spreadable;
  }
  
	#region ITileRecipeIngredient
  public List<ParticleDescriptor> RemovalParticles {
    get {
      // Built once, with the single clear particle and no special type.
      if (_removalParticles == null) {
        _removalParticles = new List<ParticleDescriptor>();
        _removalParticles.Add( new ParticleDescriptor( _DamageParticleName, SpecialTileType.None ) );
      }
      
      return _removalParticles;
    }
	}
  
  string _DamageParticleName {
    get {
      return "popcorn_clear";
    }
  }
  
  #region Sounds
  public string LandingSFXName {
    get {
			return "sfx_board_piece_fall.wav";
    }
  }
  #endregion
  
  private List<ParticleDescriptor> _removalParticles;
  private IRecipeIngredient _recipeIngredient;
  public IRecipeIngredient RecipeIngredient {
    get {
			if ( _recipeIngredient == null ) {
 	 			// _recipeIngredient should be allocated after the recipe ingredient constructor
  	 		_recipeIngredient = new RecipeIngredientSpreadable();
			}
	    return _recipeIngredient;
    }
  }

  class RecipeIngredientSpreadable : IRecipeIngredient {
    public Recipe.RecipeType VortexRecipeType {
      get {
        return Recipe.RecipeType.RecipeTypeSpreader;
      }
    }
  	
		public bool FulfillsRecipe(Recipe.RecipeType recipeType) {
			if (recipeType == Recipe.RecipeType.RecipeTypeSpreader) {
				return true;
			}
			return false;
		}

		public string FlyingIngredientImage {
			get {
				return null;
			}
		}
	}
	#endregion
	
	public void SetupWithMessage(ProtobufMessage msg) {
	}

	public void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty) {
		// Destroy the one that possibly already exists
		DestroyGameObject();

		this.gameObject = new GameObject();
		// The holder sits straight under the tile's transform, with no displacement layer between
		// them.
		this.gameObject.transform.SetParent( parent.tileBehaviour.transform, false );

    TileToPrefabMapMessage prefabs = GameContextModel<AppConstantsMessage, AppConstants>.Instance.TilePrefabs;
    
    string fileName = prefabs.propertyTiles.data[(int)TilePrimaryPropertyType.Spreadable];
		
    PrefabLoader.InstantiateOnObject(this.gameObject, fileName, loadedObject => {
      _tileGameObject = loadedObject;
      if (previousPrimaryProperty != null) {
        previousPrimaryProperty.DestroyGameObject();
      }
			
      // The animator comes from the loaded prefab's root, and Spawn does nothing while it is
      // missing.
      _animator = loadedObject.GetComponent<Animator>();
      if (spawnWhenSetup) {
        Spawn();
        PlaySpawnSFX();
      }
    });
	}
  
  public void Spawn() {
    if (_animator != null) {
      // The start trigger fires only when the animator is not already in the start state; a spawn
      // trigger follows either way.
      if(!StateMachineUtils.IsCurrentState(_animator, "popcorn_start")){
        _animator.SetTrigger("popcorn_start");
      }
      // The integer Random.Range leaves out its upper bound, so this picks index 0, 1 or 2 from
      // _spawnState.
      int spawnStateIndex = UnityEngine.Random.Range(0, kSpreadableAnimationTypes);
      _animator.SetTrigger(_spawnState[spawnStateIndex]);
    }
  }
  
  public virtual string SpawnSFXName()
  {
    return "sfx_board_popcorn_pop.wav";
  }
  
  public void PlaySpawnSFX()
  {
    Singleton<AudioController>.Instance.PlaySFXNoOverlap (SpawnSFXName (), 10, 1f);
  }


	public void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false) {
		if (this.gameObject == null) { return; }

    TileToPrefabMapMessage prefabs = GameContextModel<AppConstantsMessage, AppConstants>.Instance.TilePrefabs;
      
    // Uses the same map entry as SetupGameObject, so the pooled prefab goes back under the name it
    // was loaded with.
    string fileName = prefabs.propertyTiles.data[(int)TilePrimaryPropertyType.Spreadable];
      
    if (Singleton<ObjectPool>.Instance != null) {
			Singleton<ObjectPool>.Instance.AddObject( _tileGameObject, fileName, 50 );
    }
    else {
    	Object.Destroy( _tileGameObject );
    }
    
    _tileGameObject = null;
    
    Object.Destroy(this.gameObject);
    this.gameObject = null;
	}

	public ProtobufMessage MessageCopy() {
		return null;
	}
 
	public bool UpdateWithMatch(Tile t, MatchedTiles match, float delay) {
    // Only marks the piece as broken; removal follows through CanBeRemoved.
    _broken = true;
	  return true;
  }

	public void UpdateWithAdjacentMatch( Tile removedTile, float delay ) {
		// An adjacent match breaks it in the same way, with no match data passed on.
		UpdateWithMatch( removedTile, null, delay );
	}

	public bool CanBeRemoved() {
		return _broken;
	}

	public bool CanFall() {
		return false;
	}

	public bool CanBeSwapped() {
		return false;
	}
	
	public bool CanMatchWith(Tile t) {
		return false;
	}
	
	public bool AffectedByBoost(BonusType bonusType) {
		return true;
	}
			
	public bool AffectedBySpecialTileType(SpecialTileType specialTileType) {
		// Every special type except the type destroyer can hit it, and the swap check below
		// follows the same rule.
		if ( specialTileType == SpecialTileType.TypeDestroyer ) {
			return false;
		}
		
		return true;
	}
	
	public bool AffectedBySpecialSwapType(SpecialSwapType specialSwapType) {
		return specialSwapType != SpecialSwapType.TypeDestroyer;
	}

	public bool Reshufflable() {
		return false;
	}
	
	public bool AffectedByAdjacentMatch(TileSlot slot = null) {
		return true;
	}
	
	public bool AffectUnderlyingSlotOnMatch() {
		return true;
	}
	
  public bool FulfillsRecipeByLayer() {
	  return false;
  }

	public bool PreventsScroll() {
		return false;
	}

	public void StartFall() {
	}

	public void EndFall() {
	}
	
	public int NumberOfLayers() {
		return 1;
	}

	public int AffectedBySpreadableWithPriority() {
		return 0;
	}
	
  public List<Tile.TileType> TypesForQuestCounts() {
	  var types = new List<Tile.TileType>();
	  types.Add(Tile.TileType.TileTypeSpreader);
	  return types;
  }

	public int SpreadFromToPriority( TileSlot fromSlot, TileSlot toSlot ) {
		// Returns 0, meaning no spread, when the target slot is empty or a wall stands between the
		// two slots. Otherwise it returns the target's priority, e.g. 2 for a coloured special and
		// 3 for a type destroyer.
		if ( !toSlot.HasTile() ) {
			return 0;
		}

		if ( TileSlot.HasWallBetweenAdjacentSlots( fromSlot, toSlot ) ) {
			return 0;
		}

		return toSlot.AffectedBySpreadableWithPriority();
	}

	public void Reset() {
		_broken = false;
	}

	public void TileActivationDidChange(bool active) {}
}
}
