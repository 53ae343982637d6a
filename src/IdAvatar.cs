/// <summary>
/// Avatar ids: NONE is -1 and AVATAR1 to AVATAR25 run from 1000 to 1024, so subtracting 1000 gives
/// the same-named IndexAvatar value.
/// </summary>
public enum IdAvatar
{
    NONE =-1,
    AVATAR1=1000,
    AVATAR2=1001,
    AVATAR3=1002,
    AVATAR4=1003,
    AVATAR5=1004,
    AVATAR6=1005,
    AVATAR7=1006,
    AVATAR8=1007,
    AVATAR9=1008,
    AVATAR10=1009,
    AVATAR11=1010,
    AVATAR12=1011,
    AVATAR13=1012,
    AVATAR14=1013,
    AVATAR15=1014,
    AVATAR16=1015,
    AVATAR17=1016,
    AVATAR18=1017,
    AVATAR19=1018,
    AVATAR20=1019,
    AVATAR21=1020,
    AVATAR22=1021,
    AVATAR23=1022,
    AVATAR24=1023,
    AVATAR25=1024
}
