You close your eyes. #closeEyes
You open them again. Nothing has changed. #openEyes
* [Listen]
    The rain taps on the window. #rainSound
* [Hide under the covers]
    You still hear the rain. #rainSound
- You stay lost in yourself. #postGame
The end. #endCredits
-> END
