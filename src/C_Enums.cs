/*
 * Gathers the shared enumerations as nested types of one component. In the code shown, C_Person
 * uses Action to choose animator parameters, typeItems to route a caught item to an outfit slot,
 * and Level to decide whether filled slots lock.
 */
using UnityEngine;

public class C_Enums : MonoBehaviour
{
    public enum person {peppa }
    public enum Type { obj, panel }
    public enum typePos { top, bottom }
    public enum typeItems {headdress, body, boots, hand  }

    public enum topItems {bar1, bar2, bar3, bar4, bar5 }

    public enum Suits {Angel, Grandmother, SnowWhite, Sandwich, 
        Vampire, Witch, EasternBeauty, Gnome, Doctor, Indian, Cowboy,
        Cop, Queen, King,RedCap,
        Mouse, Nun,Musketeer, Hunter,
        Papuan ,Pirate,Cook,Firefighter, Prince, Princess,Bee, Snowman, SpecialForces,Superman,
        Trainer,Pharaoh,Fairy,Frozen,Footballer,Hobgoblin,Shaman,Sheikh,
        AttackPlane,Elf,Ballerina,Gost__H,Mummy__H,Pumpking__H,Skeleton__H,Vampire__H,Witch__H,
        Zombie__H
    };
    public enum Action { Jump, Run, Idle, Down, Joy, Talk, Walk, Stay, Waving, Sit, SitTalk }

    public enum Level { Easy, Hard}
    public enum Language { EN, SP, FR, GE, ID, IT, PL, PT, RU}
}
