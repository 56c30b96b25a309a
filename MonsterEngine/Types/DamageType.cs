namespace MonsterEngine.Types
{
    /// <summary>
    /// Picks which defense reduces incoming damage.
    /// </summary>
    public enum DamageType
    {
        /// <summary>
        /// Use this type of damage when using attacks that are physical: Punches, Kicks, Slaps, etc.
        /// </summary>
        Physical,

        /// <summary>
        /// Use this type of damage when using attacks that effect things unto their soul, like Ice and Fire.
        /// </summary>
        Magical,

        /// <summary>
        /// Use this type of damage to bypass damage checks and do true damage.
        /// </summary>
        None
    }
}
