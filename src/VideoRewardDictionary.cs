/*
 * Serializable map from each ad type to its list of video reward data.
 */
using System;

[Serializable]
public class VideoRewardDictionary : SerializableDictionary<AdsType, ListDataVideoReward> {
}
