/*
 * Serializable wrapper that holds a list of DataBlock entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListDataBlock
{
    public List<DataBlock> dataBlocks;
}
