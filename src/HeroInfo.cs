/*
 * Stores the hero's stats, balance, lives and skill levels. Each one is kept only in encoded form
 * and passed through Enc.Code on every read and write. Most setters also save their own field
 * through Files.SaveValueIni, but HealthMax and MoneyBuf do not, so the run's coin buffer is not
 * saved by its setter.
 */
using UnityEngine;

public class HeroInfo : MonoBehaviour
{
    /// <summary>
    /// Each backing field starts as the encoded default, and the getters pass it through Enc.Code
    /// again to read it.
    /// </summary>
    private float healthMaxEnc = Enc.Code(Constants.DEFAULT_HERO_HEALTH);
    private float healthEnc = Enc.Code(Constants.DEFAULT_HERO_HEALTH);
    private int moneyEnc = Enc.Code(Constants.DEFAULT_HERO_MONEY);
    private int moneyBufEnc = Enc.Code(0);
    private int livesEnc = Enc.Code(Constants.DEFAULT_HERO_LIVES);
    private int speedEnc = Enc.Code(Constants.DEFAULT_SKILLS_SPEED);
    private int redHpEnc = Enc.Code(Constants.DEFAULT_SKILLS_RED_HP);
    private int blueDurationEnc = Enc.Code(Constants.DEFAULT_SKILLS_BLUE_DURATION);
    private int greenDurationEnc = Enc.Code(Constants.DEFAULT_SKILLS_GREEN_DURATION);
    private int blueFactorEnc = Enc.Code(Constants.DEFAULT_SKILLS_BLUE_FACTOR);

    /// <summary>
    /// kunDistance lets a kunai keep flying after it hits an enemy, and kunPotion poisons on hit;
    /// Kunai reads both. Hero.Death reads livesUnlim.
    /// </summary>
    public bool kunDistance;
    public bool kunPotion;
    public bool surDouble;
    public bool livesUnlim;

    /// <summary>
    /// Movement direction, which starts upward. HeroMovement moves the hero along it, and the kunai
    /// fan is aimed by it.
    /// </summary>
    public Vector2 deltaMovement = new Vector2(0, 1);
    /// <summary>
    /// Scales the force applied to each thrown kunai.
    /// </summary>
    public float kunSpeed = 400;
    public float attackSpeed = 1;

    public float HealthMax
    {
        get => Enc.Code(healthMaxEnc);
        set => healthMaxEnc = Enc.Code(value);
    }
    public float Health
    {
        get => Enc.Code(healthEnc);
        set
        {
            healthEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.health);
        }
    }

    public int Money
    {
        get => Enc.Code(moneyEnc);
        set
        {
            moneyEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.money);
        }
    }
    public int MoneyBuf
    {
        get => Enc.Code(moneyBufEnc);
        set => moneyBufEnc = Enc.Code(value);
    }

    public int Lives {
        get => Enc.Code(livesEnc);
        set{
            livesEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.lives);
        }
    }

    public int Speed{
        get => Enc.Code(speedEnc);
        set{
            speedEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.speed);
        }
    }
    public int RedHp{
        get => Enc.Code(redHpEnc);
        set{
            redHpEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.redHp);
        }
    }
    public int BlueDuration {
        get => Enc.Code(blueDurationEnc);
        set{
            blueDurationEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.blueDuration);
        }
    }
    public int GreenDuration {
        get => Enc.Code(greenDurationEnc);
        set{
            greenDurationEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.greenDuration);
        }
    }
    public int BlueFactor {
        get => Enc.Code(blueFactorEnc);
        set{
            blueFactorEnc = Enc.Code(value);
            Files.SaveValueIni(Files.SaveField.blueFactor);
        }
    }
}
