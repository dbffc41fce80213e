/*
 * Static tuning values read across the game: movement speeds, pickup and reward amounts, upgrade
 * and skill prices with their level caps, timings, starting save values and camera limits. Every
 * field is static, so reading them needs no instance of the component.
 */
using UnityEngine;

public class Constants : MonoBehaviour {
    public static readonly float SPEED = 2f;
    public static readonly float  SPEED_LEVEL_INC = 0.05f;
    public const float SQRT_2 = 1.4142135f;

    public static readonly ushort AMMOBOX_1_SURS = 1;
    public static readonly ushort AMMOBOX_1_KUNS = 2;
    public static readonly ushort AMMOBOX_2_SURS = 2;
    public static readonly ushort AMMOBOX_2_KUNS = 4;

    public static readonly byte GEM = 3;
    public static readonly byte CHEST_GOLD = 10;
    public static readonly byte CHEST_GEMS = 30;

    public static readonly byte REWARD_SKELETON1 = 1;
    public static readonly byte REWARD_SKELETON2 = 2;
    public static readonly byte REWARD_SKELETON3 = 3;
    public static readonly byte REWARD_SKELETON4 = 4;
    /// <summary>
    /// Indexed by Enemy.idEnemy, 0 to 3: killing an enemy with idEnemy 2 pays REWARDS_ENEMIES[2],
    /// which is 3.
    /// </summary>
    public static readonly byte[] REWARDS_ENEMIES = new byte[] { REWARD_SKELETON1, REWARD_SKELETON2, REWARD_SKELETON3, REWARD_SKELETON4 };
    
    public static readonly byte FREE_REWARD_LIVES = 5;

    public static readonly ushort LEVEL_COST_SPEED = 100;
    public static readonly ushort LEVEL_COST_RED = 250;
    public static readonly ushort LEVEL_COST_BLUE_DURATION = 100;
    public static readonly ushort LEVEL_COST_GREEN_DURATION = 200;
    public static readonly ushort LEVEL_COST_BLUE_KOEF = 50;

    public static readonly ushort SKILL_COST_KUN_DISTANCE = 300;
    public static readonly ushort SKILL_COST_KUN_POTION = 600;
    public static readonly ushort SKILL_COST_SUR_DOUBLE = 600;
    public static readonly ushort SKILL_COST_LIVES_UNLIM = 600;

    /// <summary>
    /// Prices follow the order SKILL_COST_KUN_DISTANCE, KUN_POTION, SUR_DOUBLE, LIVES_UNLIM, so
    /// index 0 is 300 and indices 1 to 3 are 600; any index into this array must keep that order.
    /// </summary>
    public static readonly ushort[] SKILLS_COSTS = new ushort[] { SKILL_COST_KUN_DISTANCE,
         SKILL_COST_KUN_POTION,
         SKILL_COST_SUR_DOUBLE,
         SKILL_COST_LIVES_UNLIM };

    /// <summary>
    /// Passed to Enemy.ToPoison as duration 11 s and interval 5 s, poison ticks at 5 s and 10 s and
    /// ends at 11 s: one damage each time, two in total.
    /// </summary>
    public static readonly int KUNAI_POISON_DAMAGE = 1;
    public static readonly float KUNAI_POISON_DURATION = 11f;
    public static readonly float KUNAI_POISON_INTERVAL = 5f;

    public static readonly byte SPEED_LEVEL_MAX = 10;
    public static readonly byte RED_LEVEL_MAX = 3;
    public static readonly byte BLUE_DURATION_LEVEL_MAX = 7;
    public static readonly byte GREEN_DURATION_LEVEL_MAX = 7;
    public static readonly byte BLUE_KOEF_LEVEL_MAX = 10;

    public static readonly float TIME_FREEZE_SWORDS_ATTACK = 0.78f;
    /// <summary>
    /// Enemy melee takes one hero health per 0.5 s while the attack holds, as EnemyAttack counts
    /// it.
    /// </summary>
    public static readonly float TIME_ANIMATION_ENEMY_ATTACK = 0.5f;
    /// <summary>
    /// Bullet destroys its spinning pivot after 0.8 s, or after 1.6 s when the hero's surDouble
    /// flag is set.
    /// </summary>
    public static readonly float SUR_LIFE_TIME_DEFAULT = 0.8f;
    public static readonly float SUR_LIFE_TIME_UPGRADE = 1.6f;
    /// <summary>
    /// A type-4 enemy fires its five-kunai fan at this interval while it is moving.
    /// </summary>
    public static readonly float TIME_TO_SHOT_SKELETON_4 = 4f;
    public static readonly float TIME_RELOAD_ATTACK = 0.5f;
    public static readonly int TIME_TO_RESTORE_LIVES = 3600;

    public static readonly int SCROLL_HEALTH_1_LEVEL = 5;
    public static readonly int SCROLL_HEALTH_2_LEVEL = 10;
    public static readonly int SCROLL_SWORDS_1_LEVEL = 16;
    public static readonly float SCROLL_SWORDS_FACTOR_SPEED = 1.25f;

    public static readonly int DEFAULT_BASE_ACTIVE_LEVELS = 1;
    public static readonly string DEFAULT_BASE_LAST_ENTER_DATE = string.Empty;
    public static readonly bool DEFAULT_BASE_IS_FREE_RED_POTION = true;
    public static readonly bool DEFAULT_BASE_IS_FREE_GEM_CHEST = true;
    public static readonly bool DEFAULT_BASE_IS_FREE_LIVES = true;
    public static readonly string DEFAULT_BASE_TIME_WHEN_LIVES_NULL = string.Empty;

	public static readonly int DEFAULT_HERO_MONEY = 100;
	public static readonly int DEFAULT_HERO_HEALTH = 2;
	public static readonly int DEFAULT_HERO_LIVES = 5;

	public static readonly int DEFAULT_SKILLS_SPEED = 0;
	public static readonly int DEFAULT_SKILLS_RED_HP = 1;
    public static readonly int DEFAULT_SKILLS_BLUE_DURATION = 0;
    public static readonly int DEFAULT_SKILLS_BLUE_FACTOR = 0;
    public static readonly int DEFAULT_SKILLS_GREEN_DURATION = 0;
    public static readonly bool DEFAULT_SKILLS_KUN_DISTANCE = false;
	public static readonly bool DEFAULT_SKILLS_KUN_POTION = false;
    public static readonly bool DEFAULT_SKILLS_SUR_DOUBLE = false;
    public static readonly bool DEFAULT_SKILLS_LIVES_UNLIM = false;
    public static readonly bool DEFAULT_SKILLS_SCROLL_HEALTH_1 = false;
    public static readonly bool DEFAULT_SKILLS_SCROLL_HEALTH_2 = false;
    public static readonly bool DEFAULT_SKILLS_SCROLL_SWORDS_SPEED_1 = false;

    public static readonly int DEFAULT_ITEMS_SUR = 3;
	public static readonly int DEFAULT_ITEMS_KUN = 3;
	public static readonly int DEFAULT_ITEMS_RED_POTION = 1;
	public static readonly int DEFAULT_ITEMS_BLUE_POTION = 1;
	public static readonly int DEFAULT_ITEMS_GREEN_POTION = 1;

	public static readonly int DEFAULT_PROPERTIES_JOYSTICK = 1;
	public static readonly int DEFAULT_PROPERTIES_VOLUME_BACK = 100;
	public static readonly int DEFAULT_PROPERTIES_VOLUME_EFFECTS = 100;
    public static readonly int DEFAULT_PROPERTIES_ZOOM = 3;
    public static readonly string DEFAULT_PROPERTIES_LANGUAGE = "en";

    /// <summary>
    /// SPEED_KUN_ENEMY is the one-time force on each enemy kunai; RADIUS_SPAWN_KUNAI is how far
    /// from the enemy's centre the kunai appears.
    /// </summary>
    public static readonly int SPEED_KUN_ENEMY = 150;
    public static readonly float RADIUS_SPAWN_KUNAI = 1.2f;
    public static readonly int LEVELS_COUNT = 18;
    /// <summary>
    /// An enemy must move the same horizontal way for 6 frames in a row before its sprite flips.
    /// </summary>
    public static readonly int DEFAULT_FRAMES_FOR_TURNING_ENEMY = 6;
    /// <summary>
    /// CameraDynamic uses this rate, in size units per second, for zooming both in and out.
    /// </summary>
    public static readonly float CAMERA_ZOOM_DECREASE_SPEED = 1.2f;
    public static readonly float CAMERA_ZOOM_MOVE_SPEED = 0.015f;
    /// <summary>
    /// The camera view is kept inside a 52 by 30 rectangle centred on the origin: x from −26 to 26
    /// and y from −15 to 15.
    /// </summary>
    public static readonly float LEVEL_CAMERA_VISION_WIDTH = 52;
    public static readonly float LEVEL_CAMERA_VISION_HEIGHT = 30;
    /// <summary>
    /// ZoomFromPlayer resets the camera to this size before it chooses a zoom direction.
    /// </summary>
    public static readonly int DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE = 6;
}
