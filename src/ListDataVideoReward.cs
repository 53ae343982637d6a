/*
 * Serializable wrapper that holds a list of video reward data entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListDataVideoReward
{
    public List<DataVideoReward> listDataVideoReward;
}
