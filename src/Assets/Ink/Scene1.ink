The alarm rings. #openEyes
You reach for your phone. #displayPhoneLockScreen
* [Get up]
    You put the phone away. #hidePhoneLockScreen
    You get up. #goodEnd
    -> END
* [Stay in bed]
    You watch one video, then another. #watchVideos
    Hours pass. You put the phone down. #putPhoneDown
    You close your eyes. #closeEyes
    * * [Sleep on]
        You sleep on. #changeScene
        -> END
    * * [Give up on the day]
        The day is gone. #badEnd
        -> END
