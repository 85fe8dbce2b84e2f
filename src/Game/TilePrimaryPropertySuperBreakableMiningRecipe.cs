/*
 * Super mining block that also serves as a mining-recipe ingredient once its count reaches zero,
 * using its own materials for the last two counts.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game {
public class TilePrimaryPropertySuperBreakableMiningRecipe : TilePrimaryPropertySuperBreakableMining {
  
	private RecipeIngredientSuperBreakableMiningRecipe _recipeIngredient;
  public override TilePrimaryPropertyType PropertyType() {
	  return TilePrimaryPropertyType.SuperBreakableMiningRecipe;
  }

  public override IRecipeIngredient RecipeIngredient {
    get {
			if ( _recipeIngredient == null ) {
				// _recipeIngredient should be allocated after the recipe ingredient constructor
				_recipeIngredient = new RecipeIngredientSuperBreakableMiningRecipe();
				_recipeIngredient.message = message;
			}
	    return _recipeIngredient;
    }
  }

	class RecipeIngredientSuperBreakableMiningRecipe : IRecipeIngredient {
		public TilePrimaryPropertyBreakableMessage message;

  	public Recipe.RecipeType VortexRecipeType {
			get {
				return Recipe.RecipeType.RecipeTypeMiningRecipe;
			}
		}
		
		public bool FulfillsRecipe(Recipe.RecipeType recipeType) {
			// Only a block worn down to count 0 meets the mining recipe.
			if (recipeType == Recipe.RecipeType.RecipeTypeMiningRecipe && message.count == 0) {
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

	public override string MaterialNameForCount() {
		// Counts of 2 and more keep the super mining material, e.g. 2 gives
		// "super_breakable_mining2_material". Counts 1 and 0 give
		// "super_breakable_mining_recipe1_material" and "super_breakable_mining_recipe0_material".
		if ( message.count >= 2 ) {
			return base.MaterialNameForCount();
		}

		return string.Format("super_breakable_mining_recipe{0}_material", message.count);
	}
}
}
