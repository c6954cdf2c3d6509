You wake up on the floor. #openEyes
Old polaroids lie around you. #showPolaroids
You put them back in their box. #hidePolaroids
You look outside. #lookOutside
* [Go out]
    The rain falls on your face. #rainSound
    You come back inside. #comeBack
    You lie down on the ground. #closeEyesOnGround
* [Stay in]
    You turn away from the window. #comeBack
    You close your eyes. #closeEyes
- You are not lost anymore. #postGame
The end. #endCredits
-> END
