/*
 * Component kinds numbered 1 to 3; zero has no name.
 */
namespace Belnenor.Models
{
  public enum EComponentType
  {
    Skill = 1,
    Tool,
    Ingredient
  }
}
