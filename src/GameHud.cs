/*
 * Runs the in-game HUD of a bus route level and its end-of-level flow. OnEnable swaps the garage
 * for the game scene and either opens the tutorial or calls mUpdate, which picks the level and bus
 * and sets the state to Game. Each frame Update handles a pending restart, switches between Game
 * and Pause by whether the HUD panel is active, and advances the Career or Arcade timer. Station
 * stops go through BoardPassengers, OpenDoors and CloseDoors, which share the boarded, boarding
 * and m_boarded flags with door animation callbacks. Win, abandon and continue handlers set End
 * and show panels or ads.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EVP;
using System;

public class GameHud : CustomUnitySingleton<GameHud>
{
    #region Members
    public GameObject garageObject;
    public GameObject gameContainer;
    /// <summary>
    /// Assigned in mUpdate from PlayerCar.cars by the saved car index; null before the first level
    /// starts, which ResetPlayer, ToggleLights and CarStats check for.
    /// </summary>
    internal GameObject player;
    /// <summary>
    /// Init is set on enable and on leaving for menus, Game by mUpdate or a continue, Pause while
    /// the HUD panel is not active, and End by win, abandon and restart handlers. Timers only run
    /// in Game.
    /// </summary>
    public enum ParkingState
    {
        Pause,
        Init,
        Game,
        End
    }
    internal ParkingState currentState;
    [Header("Player Components")]
    public Text speed;

    [Header("Panels")]
    public GameObject completePanel;
    public GameObject arcadePanel;
    public GameObject pausePanel;
    public GameObject failPanel;
    public GameObject hudPanel;
    public GameObject busHUD;
    public Button boardButton;
    public GameObject tutorialPanel;
    /// <summary>
    /// Copied from showCompleteTutorial on enable; while false, ShowTutorial opens the tutorial
    /// panel instead of starting the level.
    /// </summary>
    private bool tutorialone = false;
    internal LevelClass currentLevel;
    internal bool hasGameContinued;
    internal bool hasGameRestarted;
    /// <summary>
    /// True while doors are closed and controls are in their driving state. OpenDoors toggles
    /// controls and changes passenger counts only when it is true and then clears it; the last
    /// door's close callback toggles back and sets it again, so each open is matched by one close.
    /// </summary>
    internal bool m_boarded = true;
    public Tween counterTween;

    /// <summary>
    /// The three properties below call GetComponent on each access, so those components must sit on
    /// this same GameObject.
    /// </summary>
    internal DataManager dataManager
    {
        get { return DataManager.Instance; }
    }
    internal CameraCycles cameraCycles
    {
        get { return GetComponent<CameraCycles>(); }
    }
    internal PassengerManagement passengerManagement
    {
        get { return GetComponent<PassengerManagement>(); }
    }
    internal NotificationHandler notificationHandler
    {
        get { return GetComponent<NotificationHandler>(); }
    }
    /// <summary>
    /// Set when the last door finishes opening and cleared when it finishes closing;
    /// BoardPassengers uses it to choose between opening and closing the doors.
    /// </summary>
    internal bool boarded;
    /// <summary>
    /// True from OpenDoors until a passenger animation callback ends; while set, closeToPark leaves
    /// the board button alone.
    /// </summary>
    internal bool boarding;
    #endregion

    #region Actions
    /// <summary>
    /// Order matters: the base panel and game container are prepared and all flags cleared before
    /// ShowTutorial, which either waits on the tutorial panel with the state left at Init or starts
    /// the level at once.
    /// </summary>
    void OnEnable()
    {
        HeyzapHandler.Instance.PreloadRewardedVideoAd();
        //Unity Singleton
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(hudPanel);
        //object values
        garageObject.SetActive(false);
        gameContainer.SetActive(true);
        tutorialone = dataManager.persistentObject.showCompleteTutorial;
        if (dataManager.currentGameType == GameType.Career)
        {
            CustomUnitySingleton<WeatherManager>.Instance.CarrerWeather();
        }
        hudPanel.SetActive(true);
        busHUD.SetActive(true);
        hasGameContinued = false;
        hasGameRestarted = false;
        hasRunOutOfTime = false;
        currentState = ParkingState.Init;
        ShowTutorial();
    }

    /// <summary>
    /// Indexed by finalStars, which is always 3, so SetReward adds 5000 diamonds.
    /// </summary>
    internal int[] reward = { 0, 2000, 3000, 5000 };
    [Header("Rewards")]
    public int greenLCR;
    public int greenLAR;
    public int arcadeSR;
    public int careerSR;
    public int redLCP;
    public GameStatus gameStatus;
    public GameObject needleIndicator;
    public Text timeLabel;
    /// <summary>
    /// Seconds counted at the current stop in Career or for the whole run in Arcade; zeroed by
    /// mUpdate and when doors finish closing after boarding.
    /// </summary>
    internal float levelTime = 0;
    internal float notificationDuration = 2;
    internal bool isNotificationShown;
    public ProcessAllTraffic processTraffic;
    internal float brakeTimer = 1;
    internal bool isFirstStation = true;
    /// <summary>
    /// Makes the out-of-time notice or the Arcade win fire once; only OnEnable clears it.
    /// </summary>
    private bool hasRunOutOfTime = false;

    internal void ShowTutorial()
    {
        if (!tutorialone)
        {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(tutorialPanel);
        }
        else
            mUpdate();
    }

    /// <summary>
    /// Marks the tutorial as seen so the next enable skips it, then starts the level.
    /// </summary>
    public void endTutorial()
    {
       CustomUnitySingleton<UserInterface>.Instance.backToPanel();
       dataManager.persistentObject.showCompleteTutorial = true;
        mUpdate();
    }

    public void ShowInterstitial()
    {
        // Ads load only while isFirstSession is true; otherwise this does nothing.
        if (!dataManager.persistentObject.isFirstSession)
            return;
        AdsHandler.Instance.LoadAd();
    }

    /// <summary>
    /// When the restart flag is set, shows an ad, resets the bus, restarts the level through
    /// mUpdate and clears the flag, so this work happens once per set.
    /// </summary>
    public void CheckIfRestarted()
    {
        if (hasGameRestarted)
        {
            ShowInterstitial();
            ResetPlayer();
            mUpdate();
            hasGameRestarted = false;
        }
    }

    /// <summary>
    /// The two checks run in order: in a frame where the HUD panel is hidden the first sets Pause
    /// and the second sees the panel still hidden, so Pause holds until the panel returns.
    /// </summary>
    public void CheckGameState()
    {
        if (currentState == ParkingState.Game && !CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {

            currentState = ParkingState.Pause;


        }
        if (currentState == ParkingState.Pause)
        {

            if (CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
            {
                currentState = ParkingState.Game;
            }
        }
    }

    /// <summary>
    /// Career counts down from the current spot's time, and only in Game while not parking. With a
    /// spot time of 60 and levelTime 45, the label shows FormatSeconds(15). Once levelTime reaches
    /// the limit the label stays at "00:00" and the notice shows once.
    /// </summary>
    public void CheckGameType()
    {
        if (dataManager.currentGameType == GameType.Career)
        {
            if (currentState == ParkingState.Game && !currentLevel.isParking)
            {
                if (levelTime < currentLevel.currentSpot.time)
                {
                    levelTime += Time.deltaTime;
                    timeLabel.text = UtilParking.FormatSeconds(currentLevel.currentSpot.time - levelTime);
                }
                else
                {
                    timeLabel.text = "00:00";
                    if (!hasRunOutOfTime)
                    {
                        notificationHandler.ShowNotification(() => notificationHandler.SetNotification(false, 50, "Ran out of Time"));
                        hasRunOutOfTime = true;
                    }
                }
            }
        }
        else if (dataManager.currentGameType == GameType.Arcade && currentState == ParkingState.Game)
        {
            // Arcade: a fixed 180 second run, counted only in Game, that ends as a win, triggered once.
            if (levelTime < 180)
            {
                levelTime += Time.deltaTime;
                // For example, at levelTime 170.5 the label shows FormatSeconds(9.5).
                timeLabel.text = UtilParking.FormatSeconds(180 - levelTime);
            }
            else if(!hasRunOutOfTime)
            {
                winArcade();
                hasRunOutOfTime = true;
            }
                
        }
    }

    public void GetKeyDown()
    {
    }
    /// <summary>
    /// Does nothing until a bus is assigned. Closes the doors with a callback that only sets
    /// m_boarded, which also makes CloseDoors skip its control toggle and stop notice, then runs a
    /// ToggleControls call whose callback hides the controls and toggles again.
    /// </summary>
    public void ResetPlayer()
    {
        if (player != null)
        {
            cameraCycles.cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
            CloseDoors(() => m_boarded = true);
            CustomUnitySingleton<GameController>.Instance.ToggleControls(() =>
            {
                CustomUnitySingleton<GameController>.Instance.showControls = false;
                CustomUnitySingleton<GameController>.Instance.ToggleControls();
            });
        }
    }

    /// <summary>
    /// The restart check runs before the state and timer checks, so a restarted level is already in
    /// Game when they run. busHUD is forced active every frame.
    /// </summary>
    void Update()
    {
        busHUD.SetActive(true);
        CheckIfRestarted();
        CarStats();
        CheckGameState();
        CheckGameType();
        GetKeyDown();
    }

    /// <summary>
    /// Ignored during boarding so the button does not reappear while passengers are still moving.
    /// </summary>
    public void closeToPark(bool isParking)
    {
        if (!boarding)
        {
            boardButton.SetActive(isParking);
        }
    }

    public void closeDoors(bool isActive)
    {
        boardButton.SetActive(isActive);
    }

    /// <summary>
    /// Every door but the last opens without a callback. The last door's callback starts the
    /// boarding animation, and after the first station also the leaving animation, marks boarded
    /// and runs endAction. The control toggle and passenger counts below run right after the open
    /// calls are issued, not inside that callback.
    /// </summary>
    public void OpenDoors(Action endAction = null)
    {
        boarding = true;
        currentLevel.DeactivateFocus();
        boardButton.SetActive(false);


        for (int a = 0; a < player.GetComponent<BusControls>().doors.Length; a++)
        {
            if (a < player.GetComponent<BusControls>().doors.Length - 1)
            {
                player.GetComponent<BusControls>().doors[a].OpenDoors();
            }
            else
            {
                player.GetComponent<BusControls>().doors[a].OpenDoors(() =>
                {
                    passengerManagement.PassengerAnimation(true, () => {
                        currentLevel.busStations[currentLevel.currentSpotIndex].allAbourd = true;
                        currentLevel.busStations[currentLevel.currentSpotIndex].ResetPassengersPosition();
                        boarding = false;
                    });
                    // Passengers only leave after the first station; both animation callbacks
                    // clear boarding.
                    if (currentLevel.currentSpotIndex > 0)
                    {
                        passengerManagement.PassengerAnimation(false, () =>
                        {
                            player.GetComponent<BusControls>().ResetPassengersPosition();
                            boarding = false;
                        });
                    }
                    if (!boarded)
                    {
                        boarded = true;
                    }
                    if (endAction != null)
                    {
                        endAction();
                    }
                });
            }

        }
        if (m_boarded)
        {
            CustomUnitySingleton<GameController>.Instance.ToggleControls();
            // With four stations, index 0 only adds boarding passengers, indexes 1 and 2 subtract
            // leaving and add boarding, and index 3 only subtracts leaving.
            if (currentLevel.currentSpotIndex > 0)
            {
                player.GetComponent<BusControls>().boardedPassengers -= currentLevel.currentSpot.passengers.leavingPassengers;
            }
            if (currentLevel.currentSpotIndex != currentLevel.busStations.Length - 1)
            {
                player.GetComponent<BusControls>().boardedPassengers += currentLevel.currentSpot.passengers.boardingPassengers;
            }
            m_boarded = false;
        }
    }

    /// <summary>
    /// Only the last door's close callback resets camera, timer and flags, and then either runs
    /// reset or toggles controls back. The "stop" notice after the loop is skipped when a reset
    /// callback is given, and otherwise shown only past the second station.
    /// </summary>
    public void CloseDoors(Action reset = null)
    {
        notificationHandler.StationNotification();
        boardButton.SetActive(false);
        for (int a = 0; a < player.GetComponent<BusControls>().doors.Length; a++)
        {
            if (a < player.GetComponent<BusControls>().doors.Length - 1)
            {
                Debug.Log("1");
                player.GetComponent<BusControls>().doors[a].CloseDoors();
            }
            else
            {
                player.GetComponent<BusControls>().doors[a].CloseDoors(() =>
                {
                    if (boarded)
                    {
                        Debug.Log("2");
                        cameraCycles.cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
                        levelTime = 0;
                        boarded = false;
                    }
                    if (!m_boarded)
                    {
                        if (reset != null)
                        {
                            Debug.Log("3");
                            reset();
                        }
                        else
                        {
                            Debug.Log("4");
                            CustomUnitySingleton<GameController>.Instance.ToggleControls();
                        }
                        Debug.Log("5");
                        m_boarded = true;
                    }
                });
            }
        }
        if (reset != null)
            return;

        if (currentLevel.currentSpotIndex > 1)
        {
            notificationHandler.ShowNotification();
        }
    }

    /// <summary>
    /// Acts as a toggle: when not boarded it opens the doors and, once open, marks the station
    /// awarded. When boarded it closes them only after everyone at the current station is aboard;
    /// otherwise the press does nothing.
    /// </summary>
    public void BoardPassengers()
    {
        var playerCollider = player.GetComponent<CarCollider>();
        if (!boarded)
        {
            OpenDoors(() =>
            {
                playerCollider.isStationAwarded = true;
                playerCollider.isBusStation = false;
                currentLevel.awardedSpot = currentLevel.currentSpotIndex;
            });
            gameStatus.gameObject.SetActive(false);
            boardButton.GetComponent<BoardButton>().toggle = false;
        }
        else if (currentLevel.busStations[currentLevel.currentSpotIndex].allAbourd)
        {
            CloseDoors();
            gameStatus.gameObject.SetActive(true);
            boardButton.GetComponent<BoardButton>().toggle = true;
            player.GetComponent<CarCollider>().isStationAwarded = false;
        }
    }

    public void CheckLights(TrafficSystemTrafficLight a_trafficLight)
    {
        notificationHandler.ShowNotification(() =>
        {
            notificationHandler.LightsNotification(a_trafficLight);
        });
    }
    internal void ToggleLights()
    {
        if (player != null)
            player.GetComponent<BusControls>().ToggleLights();
    }

    /// <summary>
    /// Setting End stops the timers and the Game/Pause switching. GameStatus.UpdateMoney also calls
    /// this when Career money falls too low.
    /// </summary>
    public void clickAbandonLevel()
    {
        currentState = ParkingState.End;
        PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent("LevelAbandon");
        ShowInterstitial();
        failPanel.playTween(true);
    }

    /// <summary>
    /// Counts the level as complete and reports finalStars (always 3) to analytics before showing
    /// the complete panel.
    /// </summary>
    public void winGame()
    {
        currentState = ParkingState.End;
        DataManager.Instance.levelComplete();
        PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent("LevelWin", finalStars);
        ShowInterstitial();
        completePanel.playTween(true);
    }

    public void winArcade()
    {
        currentState = ParkingState.End;
        ShowInterstitial();
        arcadePanel.playTween(true);
    }

    public int finalStars
    {
        get
        {
            return 3;
        }
    }

    public void restartClick()
    {
        currentState = ParkingState.End;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, () =>
        {
        });
        completePanel.SetActive(false);
    }

    /// <summary>
    /// Kept in a field so the same delegate can later be removed from the ad result event.
    /// </summary>
    private Action<string> continueFromLose;

    /// <summary>
    /// Any earlier handler is removed before a new one is made, so repeated clicks do not stack
    /// handlers. The handler ignores its string argument, removes itself on the first result, and
    /// puts the level back into Game with the HUD shown and the console reset.
    /// </summary>
    public void clickContinueFromLose()
    {
        currentState = ParkingState.End;
        HeyzapHandler.Instance.OnRewardedVideoAdResultComplete -= continueFromLose;
        continueFromLose = (a)=>
        {
            HeyzapHandler.Instance.OnRewardedVideoAdResultComplete -= continueFromLose;
            PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent("LevelContinueWithAds");
            currentState = ParkingState.Game;
            failPanel.setVisible(false);
            hudPanel.SetActive(true);
            busHUD.SetActive(true);
            gameStatus.ResetConsole();
        };
        HeyzapHandler.Instance.OnRewardedVideoAdResultComplete += continueFromLose;
        HeyzapHandler.Instance.ShowRewardedVideoAds();
    }

    public void SetReward()
    {
        DataManager.Instance.persistentObject.diamonds += reward[finalStars];
    }

    /// <summary>
    /// The next level is set before the screen change, so the reloaded game screen opens on it.
    /// </summary>
    public void clickContinueFromWin()
    {
        currentState = ParkingState.End;
        RateMeHandlerHandler.instance.ShowLevel();
        dataManager.setNextLevel();
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, () =>
        {
        });
        completePanel.SetActive(false);
    }

    /// <summary>
    /// The container is hidden and the map and levels reset inside the screen-change callback, not
    /// before it.
    /// </summary>
    public void levelClick()
    {
        currentState = ParkingState.Init;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, null, () =>
        {
            gameContainer.SetActive(false);
            CustomUnitySingleton<EnvironmentManager>.Instance.ResetMap();
            CustomUnitySingleton<LevelContainer>.Instance.DeactivateAllLevels();
        });
    }

    public void menuClick()
    {
        currentState = ParkingState.Init;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, null, () =>
        {
            AdsHandler.Instance.LoadAd();
        });
    }

    public void garageClick()
    {
        currentState = ParkingState.Init;
        dataManager.defaultScreen = 1;
    }

    public void OnPlayerCollision()
    {
        // Crash notices appear only in Career.
        if (dataManager.currentGameType == GameType.Career)
        {
            notificationHandler.ShowNotification(() => notificationHandler.SetNotification(false, 50, " Crashed"));
        }
    }

    public void resetProgress()
    {
        DataManager.Instance.resetProgress();
    }

    /// <summary>
    /// Starts or restarts a level: resets the time scale and timer, then picks the level by game
    /// type; any other type leaves currentLevel unchanged. The bus is taken from the saved car
    /// index, and the camera is set before the level initializes.
    /// </summary>
    private void mUpdate()
    {
        Time.timeScale = 1.0f;
        levelTime = 0;
        switch (DataManager.Instance.currentGameType)
        {
            case GameType.Arcade:
                currentLevel = CustomUnitySingleton<LevelContainer>.Instance.arcadeLevel;
                break;
            case GameType.Career:
                currentLevel = CustomUnitySingleton<LevelContainer>.Instance.currentLevel;
                break;
        }

        currentState = ParkingState.Game;

        player = CustomUnitySingleton<PlayerCar>.Instance.cars[dataManager.persistentObject.currentCar];
        cameraCycles.SetCamera();
        boardButton.SetActive(false);
        currentLevel.initialize();
        CustomUnitySingleton<EnvironmentManager>.Instance.ResetMap();
        if (gameStatus != null)
        {
            gameStatus.ResetConsole();
        }
        cameraCycles.ResetCamera();
    }
    #endregion

    #region RDA
    public void CarStats()
    {
        if (player == null)
        {
            return;
        }
    }

    public void ChangeMusic()
    {
    }
    #endregion
}
