/*
 * Serializable container that holds a list of AdsBuffButtonData entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AdsBuffButtonDatas
{
    public List<AdsBuffButtonData> Datas;
}
