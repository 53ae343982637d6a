/*
 * Steps through listTalk. InitConstant resets the index to 0 and shows the first line, then each
 * ShowTalk passes the current index to OnTalkToIndex and advances it.
 */
using UnityEngine;

public class AbsTutorial : AbsExtraScreenController
{

    [SerializeField]
    protected string[] listTalk;
    protected int indexTalk;

    public override void InitConstant()
    {
        base.InitConstant();
        indexTalk = 0;
        ShowTalk();
    }

    protected virtual void ShowTalk()
    {
        OnTalkToIndex(indexTalk);
        indexTalk++;
    }

    protected virtual void OnTalkToIndex(int index) { }
}
