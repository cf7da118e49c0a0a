/*
 * Material kinds: ingredients are 1, tools 2; zero has no name.
 */
namespace Belnenor.Models
{
    public enum EMaterialType
    {
        Ingredients = 1,
        Tools = 2
    }
}
