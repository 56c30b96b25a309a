/*
 * The contract for effects held in a fighter's BuffList. Each has turn counters and a
 * parameterless WornOff event.
 */
using MonsterEngine.Interfaces;

namespace MonsterEngine.Interfaces
{
    public delegate void WornOffHandler();

    public interface IAugmentable
    {
        event WornOffHandler WornOff;

        int EffectiveTurnCount { get; }

        int CurrentTurnCount { get;set; }

        void ExecuteAugment();
    }
}
