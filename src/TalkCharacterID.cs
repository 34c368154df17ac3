/*
 * Lists talk speakers and two map triggers. The values are positional, so inserting a member
 * renumbers every member after it.
 */
using UnityEngine;

public enum TalkCharacterID
{
    Character_Null,
    Character_Main,
    Character_Judge,
    Character_Coaches,
    Character_Middle_Left,
    Character_Middle_Right,

    Map_First_EnterDressUp,
    Map_First_EnterContest,
    
    Character_Man02_Left,
    Character_Coaches_Left,
    Character_Judge_Left
}
