/*
 * The categories an ability declares through IAbilities.AbilityType.
 */
namespace MonsterEngine.Types
{
    public enum AbilityType
    {
        Support,
        Heal,
        Attack
    }
}
