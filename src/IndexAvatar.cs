/// <summary>
/// Zero-based avatar indexes: NONE is -1 and AVATARn equals n minus 1, so AVATAR25 is 24.
/// </summary>
public enum IndexAvatar
{
    NONE =-1,
    AVATAR1=0,
    AVATAR2=1,
    AVATAR3=2,
    AVATAR4=3,
    AVATAR5=4,
    AVATAR6=5,
    AVATAR7=6,
    AVATAR8=7,
    AVATAR9=8,
    AVATAR10=9,
    AVATAR11=10,
    AVATAR12=11,
    AVATAR13=12,
    AVATAR14=13,
    AVATAR15=14,
    AVATAR16=15,
    AVATAR17=16,
    AVATAR18=17,
    AVATAR19=18,
    AVATAR20=19,
    AVATAR21=20,
    AVATAR22=21,
    AVATAR23=22,
    AVATAR24=23,
    AVATAR25=24
}
