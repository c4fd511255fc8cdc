// Stand-in for the ads SDK: the host raises OnRewVideoFinished when a rewarded video has been watched.
using System;

public static class AdsCtrl
{
    public static Action OnRewVideoFinished = () => { };
}
