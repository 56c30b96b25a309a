/*
 * Registers MongoDB BSON class maps for the stored entities, the concrete ability classes and the
 * augment classes. This lets the driver map the concrete types that sit behind the IAbilities and
 * IAugmentable lists. All runs the three groups in turn. WorldManager's constructor calls it, so
 * it can run many times in one process.
 */
using MongoDB.Bson.Serialization;
using MonsterEngine.Abilities;
using MonsterEngine.Augments;
using MonsterEngine.Interfaces;

namespace MonsterEngine.Entities
{
    public class RegisterDerived
    {
        /// <summary>
        /// Call this before the driver serializes or loads any of these types.
        /// </summary>
        public static void All()
        {
            RegisterEntities();
            RegisterAbilities();
            RegisterAugments();
        }

        public static void RegisterEntities()
        {
            // The driver throws if a class map is registered twice. This check makes repeated
            // calls harmless, and the same check is used for every type below.
            if (!BsonClassMap.IsClassMapRegistered(typeof (Account)))
            {
                BsonClassMap.RegisterClassMap<Account>();
            }
            if (!BsonClassMap.IsClassMapRegistered(typeof(Character)))
            {
                BsonClassMap.RegisterClassMap<Character>();
            }
        }

        /// <summary>
        /// The five concrete ability classes are registered here so that abilities stored in a
        /// fighter's AbilityList can be mapped back to their own types.
        /// </summary>
        public static void RegisterAbilities()
        {
            if (!BsonClassMap.IsClassMapRegistered(typeof(DamagePlus)))
            {
                BsonClassMap.RegisterClassMap<DamagePlus>();
            }
            if (!BsonClassMap.IsClassMapRegistered(typeof(Heal)))
            {
                BsonClassMap.RegisterClassMap<Heal>();
            }
            if (!BsonClassMap.IsClassMapRegistered(typeof(HealthSteal)))
            {
                BsonClassMap.RegisterClassMap<HealthSteal>();
            }
            if (!BsonClassMap.IsClassMapRegistered(typeof(LifeDrip)))
            {
                BsonClassMap.RegisterClassMap<LifeDrip>();
            }
            if (!BsonClassMap.IsClassMapRegistered(typeof(Sleep)))
            {
                BsonClassMap.RegisterClassMap<Sleep>();
            }
        }

        /// <summary>
        /// These are the augment classes that can appear in a fighter's BuffList.
        /// </summary>
        public static void RegisterAugments()
        {
            if (!BsonClassMap.IsClassMapRegistered(typeof(HealOverTime)))
            {
                BsonClassMap.RegisterClassMap<HealOverTime>();
            }
            if (!BsonClassMap.IsClassMapRegistered(typeof(MissTurn)))
            {
                BsonClassMap.RegisterClassMap<MissTurn>();
            }
            if (!BsonClassMap.IsClassMapRegistered(typeof(DefenseBoost)))
            {
                BsonClassMap.RegisterClassMap<DefenseBoost>();
            }
        }
    }
}
