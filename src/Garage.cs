/*
 * Runs the garage screen where the player browses buses, buys buses and colors with diamonds, and
 * starts a game. Every selection change goes through mUpdate, which shows the chosen car, stores
 * its color, recomputes how many cars are free, refreshes the buttons and animates the stat bars.
 * The selected car and its color live in DataManager's persistent object, so the properties here
 * read and write saved data directly. Purchases check and deduct diamonds, then refresh the view;
 * without enough diamonds they open the store panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Garage : CustomUnitySingleton<Garage>
{
    #region variables
    public GameObject menuPanel;
    public GameObject garageObject;
    public GameObject panel;
    [Header("Buy")]
    public GameObject buyButton;
    public Text buyLabel;
    public GameObject buyColorButton;
    public Text buyColorLabel;
    public GameObject playButton;
    [Header("Color buttons")]
    public GameObject leftColorButton;
    public GameObject rightColorButton;
    [Header("Navigation buttons")]
    public GameObject leftButton;
	public GameObject rightButton;
	[Header("Cars")]
	public GameObject[] carsArray;
    public GameObject[] performanceArray;
    [Header("FillBars")]
    public Image speedFill;
    public Image nosFill;
    public Image handlingFill;
    public Text busCapacity;
    public int maxCars;
    public int defaultCars;
    public Text colorPriceText;

    /// <summary>
    /// Rows are picked by car index and columns by color index; the first column is 0, so color 0
    /// of every car is priced at zero.
    /// </summary>
    int[,] colorPrices = new[,]{ { 0, 500, 500, 500, 500 }, { 0, 1000, 1000, 1000, 1000 },
    { 0,2000,2000,2000,2000},{0,3000,3000,3000,3000}, {0,5000,5000,5000,5000 } ,
    {0,6000,6000,6000,6000},{0,7500,7500,7500,7500},{0,10000,10000,10000,10000 },{0,35000,35000,35000,35000} };
    /// <summary>
    /// Looked up from the table for the selected car and the current color of its CarProperties.
    /// </summary>
    internal int carColorPrice
    {
        get { return colorPrices[carIndex, colorIndex]; }
    }
    internal int colorIndex
    {
        get { return carProperties.index; }
    }
    internal bool isColorFree
    {
        get { return DataManager.Instance.persistentObject.carColor[carIndex, colorIndex]; }
    }
    internal int currentColor
    {
        get { return DataManager.Instance.persistentObject.currentColor[carIndex]; }
        set { DataManager.Instance.persistentObject.currentColor[carIndex] = value; }
    }

    internal CarProperties carProperties
    {
        get { return carsArray[carIndex].GetComponent<CarProperties>(); }
    }
    #endregion
    #region RDA
    private Tween cameraTween;
    private Tween lightTween;
    #endregion

    #region properties

    /// <summary>
    /// The conditional binds looser than ||, so a car is free when it is car 0, already bought, or
    /// the platform is not mobile, and also its index is not above defaultCars. With maxCars 8 and
    /// lockedCars 2, defaultCars is 6, so car 7 is not free even once bought.
    /// </summary>
    bool isCarFree
    {
        get { return carIndex == 0 || DataManager.Instance.persistentObject.boughtCars[carIndex] || GameManager.isMobilePlatform == false ? carIndex > defaultCars ? false : true : false; }
    }
    /// <summary>
    /// Buyable only on mobile, for cars other than car 0 that are not yet bought, with an index of
    /// at most maxCars.
    /// </summary>
    bool isCarBuyable
    {
        get { return carIndex == 0 || DataManager.Instance.persistentObject.boughtCars[carIndex] ? false : GameManager.isMobilePlatform ? carIndex > maxCars ? false : true : false; }
    }
	int lockedCars
	{
		get { return DataManager.Instance.persistentObject.lockedCars; }
	}
	public int carIndex
    {
        get { return DataManager.Instance.persistentObject.currentCar; }
        set { DataManager.Instance.persistentObject.currentCar = value; }
    }
    int carPrice
    {
		get { return CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.localItemsSettings.carSkinsPrices[carIndex].priceDiamonds; }
    }
    #endregion
    #region actions

    protected override void Start()
    {
        // Listeners are cleared only on the first Button found on this object or its children,
        // then each button gets its handler.
        GetComponentInChildren<Button>().onClick.RemoveAllListeners();
       
        playButton.GetComponent<Button>().onClick.AddListener(clickNext);
        buyButton.GetComponent<Button>().onClick.AddListener(clickBuy);
        buyColorButton.GetComponent<Button>().onClick.AddListener(clickBuyColor);
		leftButton.GetComponent<Button>().onClick.AddListener(()=>cycleCars(false));
		rightButton.GetComponent<Button>().onClick.AddListener(()=>cycleCars(true));
        leftColorButton.GetComponent<Button>().onClick.AddListener(() => colorCycle(false));
        rightColorButton.GetComponent<Button>().onClick.AddListener(() => colorCycle(true));

    }
    void OnEnable()
	{
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(menuPanel);
        CustomUnitySingleton<UserInterface>.Instance.audioListener.enabled = true;
        Utils.setVisible(menuPanel, true);
        garageObject.SetActive(true);
        // Overwrites any maxCars set in the Inspector with the last index of carsArray, then
        // starts browsing at car 0.
        maxCars = carsArray.Length - 1;
        carIndex = 0;
        mUpdate();
    }
    void OnDisable()
    {
        if (garageObject != null)
            garageObject.SetActive(false);
    }
    /// <summary>
    /// Starting a game needs a free car and an assigned panel.
    /// </summary>
    void clickNext()
    {
        if (isCarFree && panel != null)
        {
            CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, () => { });
        }
    }
    /// <summary>
    /// Moves one step and stops at 0 or maxCars; there is no wrap-around.
    /// </summary>
    public void cycleCars(bool forward = true)
    {
        if (forward)
        {
            if (carIndex < maxCars)
                carIndex++;
        }
        else
        {
            if (carIndex > 0)
                carIndex--;
        }
        mUpdate();
    }
    public void colorCycle(bool forward = true)
    {
        if (carProperties)
        {
            if (forward)
            {
                carProperties.NextColor();
            }
            else
            {
                carProperties.PreviousColor();
            }
        }
        mUpdate();
    }
    /// <summary>
    /// Re-syncs the play button every frame, since isCarFree reads saved data that may change
    /// outside this class.
    /// </summary>
    void LateUpdate()
    {
        if (playButton != null)
        {
            playButton.SetActive(isCarFree);
        }
    }

    
    /// <summary>
    /// The chosen color is saved only when this car owns it; otherwise the saved color falls back
    /// to 0, while the price text still shows the color being browsed.
    /// </summary>
    void SetCar()
    {
        Utils.SetActive(carsArray, true, carIndex);

        if(isColorFree)
        {
            currentColor = colorIndex;
        }
        else
        {
            currentColor = 0;
        }

        colorPriceText.text = "Buy for: " + carColorPrice;
    }

    void SetButtons()
    {
        leftButton.SetActive(carIndex == 0 ? false : true);
        rightButton.SetActive(carIndex == maxCars ? false : true);
        playButton.SetActive(isCarFree);
        buyButton.SetActive(isCarBuyable);
        buyLabel.text = this.carPrice.ToString();
        buyColorButton.SetActive(!isColorFree);

        leftColorButton.SetActive(isCarFree);
        rightColorButton.SetActive(isCarFree);
    }

    void mUpdate()
    {
		SetCar();
		// Computed after SetCar but before SetButtons, because isCarFree in SetButtons reads
		// defaultCars.
		defaultCars = maxCars - lockedCars;
		SetButtons();
        FillBars();
    }

    /// <summary>
    /// The analytics call sits in a try/catch so a failure there is only logged and the view still
    /// refreshes after the purchase.
    /// </summary>
    void clickBuy()
    {
        if (DataManager.Instance.persistentObject.diamonds >= carPrice)
        {
            DataManager.Instance.persistentObject.diamonds -= carPrice;
            DataManager.Instance.buyNewCar(carIndex);

            try
            {
                PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("BuyNewCar",
                new Dictionary<string, object> { { "Index", "_" + carIndex }, { "Value", carPrice } });
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }


            mUpdate();
        }
        else
        {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
        }
    }

    /// <summary>
    /// Buys the color currently browsed on the selected car.
    /// </summary>
    void clickBuyColor()
    {
        if (DataManager.Instance.persistentObject.diamonds >= carColorPrice)
        {
            DataManager.Instance.persistentObject.diamonds -= carColorPrice;
            DataManager.Instance.buyNewColor(carIndex, colorIndex);
            mUpdate();
        }
        else
        {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
        }
    }
    #endregion
    #region RDO
    internal EVP.VehicleController carPerformance
    {
        get { return performanceArray[carIndex].GetComponent<EVP.VehicleController>(); }
    }

    /// <summary>
    /// Bar scales divide raw stats by fixed divisors: a forward speed of 50 gives 0.5, and a drive
    /// force of 50000 also gives 0.5. Each bar tweens to its scale over one second. Brake force
    /// feeds the bar named nos.
    /// </summary>
    public void FillBars()
    {
        float speed = carPerformance.maxSpeedForward;
        float nos = carPerformance.maxBrakeForce;
        float handling = carPerformance.maxDriveForce;

        busCapacity.text = performanceArray[carIndex].GetComponent<BusControls>().capacity.ToString();
	
        speedFill.transform.DOScaleX(speed / 100 , 1);
        nosFill.transform.DOScaleX(nos / 100000, 1);
        handlingFill.transform.DOScaleX(handling / 100000, 1);
    }
    #endregion
}
