/*
 * Exercises track pieces during a played level by sending trigger and collision messages by hand
 * through Touch or SendMessage, then checks what follows: coins, checkpoints, opponents, hurdles,
 * the stunt finish, parking with its passenger, the ground checker and crash plane, bombs, boost
 * and nitro pads, and opponent destinations. Body adds a child tagged mycar with a collider to the
 * bus for scripts that react to it rather than to the bus; Parking builds a parking spot with its
 * gauge, cameras and hidden passenger.
 */
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class TrackTests : GameTest
{
    static GameObject Body(GameObject bus)
    {
        var body = Obj("Body", bus, "mycar");
        body.AddComponent<Collider>();
        return body;
    }

    [Fact]
    public void ACoinDisappearsWithParticlesAndItsSound()
    {
        var bus = Play();
        // The coin goes, particles appear and the bus's audio plays; the particles are gone by 0.6
        // s.
        Touch(bus, "OnTriggerEnter", GameObject.Find("Coin"));
        Assert.False(Shown("Coin"));
        Assert.True(Shown("Particles"));
        Assert.True(bus.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.6f);
        Assert.False(Shown("Particles"));
    }

    [Fact]
    public void PassingACheckpointSwitchesOnTheNextUntilNoneIsLeft()
    {
        var bus = Play();
        var holder = GameObject.Find("Checkpoints").transform;
        var second = holder.GetChild(1).gameObject;
        // Each gate pass removes the current checkpoint and switches on the next; after three
        // passes the holder is empty.
        Touch(bus, "OnTriggerEnter", GameObject.Find("Gate"));
        Assert.False(Shown("Checkpoint1"));
        Assert.True(second.activeSelf);
        Touch(bus, "OnTriggerEnter", GameObject.Find("Gate"));
        Touch(bus, "OnTriggerEnter", GameObject.Find("Gate"));
        Assert.Equal(0, holder.childCount);
    }

    [Fact]
    public void OnlyAFastHitStopsAnOpponent()
    {
        var bus = Play();
        var opponent = Obj("Opponent", null, "opponents");
        var mover = opponent.AddComponent<splineMove>();
        // A frame passes after each velocity change before the hit is sent; 15 leaves the opponent
        // moving, 25 stops it.
        bus.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
        Host.Frame();
        bus.SendMessage("OnCollisionEnter", new Collision(opponent));
        Assert.False(mover.stopped);
        bus.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 25);
        Host.Frame();
        bus.SendMessage("OnCollisionEnter", new Collision(opponent));
        Assert.True(mover.stopped);
    }

    [Fact]
    public void EachHurdleHitTakesAQuarterOfTheHealthAndTheFourthEndsTheGame()
    {
        var bus = Play();
        var hurdle = Obj("Hurdle", null, "hurdles");
        // Each hit takes 0.25 of the bar, so three leave 0.25 and the fourth ends the game.
        for (int hit = 0; hit < 3; hit++) bus.SendMessage("OnCollisionEnter", new Collision(hurdle));
        Assert.Equal(0.25f, bus.GetComponent<CheckPointScript>().healthBar.fillAmount);
        Assert.False(GameplayScript.isGameComplete);
        bus.SendMessage("OnCollisionEnter", new Collision(hurdle));
        Assert.True(GameplayScript.isGameComplete);
    }

    [Fact]
    public void TheStuntFinishReleasesTheBusAndCompletesTheLevelAfterTwoAndAHalfSeconds()
    {
        var bus = Play();
        var follow = Camera.main.GetComponent<VehicleCameraController>();
        // Given a target so that its release can be seen as null.
        follow.target = bus.transform;
        var stuntFail = Add<StuntFailScript>("StuntFail");
        Touch(bus, "OnTriggerEnter", GameObject.Find("StuntFinish"));
        Assert.Null(follow.target);
        Assert.False(Shown("Steering") || Shown("Pedals"));
        Assert.True(CheckPointScript.isOver);
        // The finish steers fully left, disables the clock and StuntFail, and pays the reward
        // between 2.4 s and 2.6 s.
        Assert.Equal(-1, Find<VehicleStandardInput>().steerInput);
        Assert.False(Find<TimeTrialScript>().enabled || stuntFail.enabled);
        Assert.True(GameObject.Find("LevelCompleteText").GetComponent<Text>().enabled);
        Host.Run(2.4f);
        Assert.Equal(0, Pref("UserCash"));
        Host.Run(0.2f);
        Assert.Equal(500, Pref("UserCash"));
    }

    FinalPositionScript Parking()
    {
        // The gauge starts empty and hidden, the parking camera is tagged MainCamera but inactive,
        // and the passenger starts inside hidden characters.
        var spot = Obj("ParkingSpot");
        Obj("Marker", spot);
        Obj("arrow", spot);
        var characters = Hidden("Characters", spot);
        var passenger = Obj("Passenger", characters);
        passenger.AddComponent<Animator>();
        passenger.AddComponent<PassengerScript>();
        var parking = spot.AddComponent<FinalPositionScript>();
        parking.parkingImage = Add<Image>("ParkingGauge");
        parking.parkingImage.fillAmount = 0;
        parking.parkingImage.gameObject.SetActive(false);
        parking.MainCamera = GameObject.Find("Main Camera");
        parking.ParkingCamera = Obj("Parking Camera", null, "MainCamera");
        parking.ParkingCamera.AddComponent<Camera>();
        parking.ParkingCamera.SetActive(false);
        parking.Characters = characters;
        Host.Frame();
        return parking;
    }

    [Fact]
    public void ParkingFillsTheGaugeThenThePassengerWalksInAndTheLevelCompletes()
    {
        var bus = Play();
        var parking = Parking();
        // The gauge shows at once and is about half full after 0.5 s; by 1.1 s the bus is frozen
        // and the parking camera has replaced the main one.
        Touch(parking.gameObject, "OnTriggerEnter", bus);
        Assert.True(parking.parkingImage.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.InRange(parking.parkingImage.fillAmount, 0.4f, 0.6f);
        Host.Run(0.6f);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(GameObject.Find("Parking Camera"));
        Assert.False(GameObject.Find("Main Camera"));
        Host.Run(1.5f);
        // By 2.6 s the passenger walks; touching the bus pays 500 on the next frame, and the
        // complete dialog shows within 4.5 s more.
        var passenger = GameObject.Find("Passenger");
        Assert.True(passenger.GetComponent<Animator>().GetBool("walk"));
        Assert.Equal(0, Pref("UserCash"));
        Touch(passenger, "OnTriggerEnter", bus);
        Host.Frame();
        Assert.Equal(500, Pref("UserCash"));
        Host.Run(4.5f);
        Assert.True(GameObject.Find("GameCompleteDialog"));
    }

    [Fact]
    public void LeavingTheParkingSpotEarlyEmptiesAndHidesTheGauge()
    {
        var bus = Play();
        var parking = Parking();
        Touch(parking.gameObject, "OnTriggerEnter", bus);
        Host.Run(0.5f);
        // Leaving at 0.5 s empties and hides the gauge, and a second later the bus is still not
        // frozen.
        Touch(parking.gameObject, "OnTriggerExit", bus);
        Assert.Equal(0, parking.parkingImage.fillAmount);
        Assert.False(parking.parkingImage.gameObject.activeSelf);
        Host.Run(1);
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void GroundedOnlyOnTheGroundAndTheCrashPlaneEndsTheGame()
    {
        var body = Body(Play());
        var checker = Add<GroundChecker>("GroundCheck").gameObject;
        // Exit clears isGrounded and Stay sets it again.
        Touch(checker, "OnTriggerExit", body);
        Assert.False(GroundChecker.isGrounded);
        Touch(checker, "OnTriggerStay", body);
        Assert.True(GroundChecker.isGrounded);
        var plane = Obj("Crash", null, "CrashPlane");
        plane.AddComponent<Collider>();
        // The crash plane shows the failed image at once and ends the game between 1.9 s and 2.1
        // s.
        Touch(checker, "OnTriggerEnter", plane);
        Assert.True(GameObject.Find("failedimage").GetComponent<Image>().enabled);
        Host.Run(1.9f);
        Assert.False(GameplayScript.isGameComplete);
        Host.Run(0.2f);
        Assert.True(GameplayScript.isGameComplete);
    }

    /// <summary>
    /// The tag decides whether the bomb object stays active: Bomb stays, DastiBomb is switched off.
    /// </summary>
    [Theory]
    [InlineData("Bomb", true)]
    [InlineData("DastiBomb", false)]
    public void ABombThrowsTheWheelsOffEndsTheGameAndFreezesTheBus(string tag, bool bombStays)
    {
        var bus = Play();
        var body = Body(bus);
        // Each corner gets suspension, wheel, then a wheel collider child.
        foreach (string corner in new[] { "FL", "FR", "RR", "RL" })
        {
            var suspension = Obj("suspension" + corner, bus);
            suspension.AddComponent<Suspension>();
            Obj("Wheel" + corner, suspension).AddComponent<Wheel>();
            Obj("WheelCollider" + corner, GameObject.Find("Wheel" + corner));
        }
        Add<AudioSource>("ExplosionSound");
        var bomb = Obj("Bomb", null, tag);
        // Four empty slots for the wheels.
        bomb.AddComponent<AddExplosionScript>().mycarwheels = new GameObject[4];
        // Time for the bomb to start before it is touched.
        Host.Run(0.2f);
        Touch(bomb, "OnTriggerEnter", body);
        Assert.True(GameObject.Find("ExplosionSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(GameplayScript.isGameComplete);
        Assert.Equal(bombStays, bomb.activeSelf);
        // After a frame every suspension is gone and wheel RL is detached, disabled, moving
        // forward on z and given a SphereCollider child.
        Host.Frame();
        Assert.Empty(Object.FindObjectsOfType<Suspension>());
        var wheel = GameObject.Find("WheelRL");
        Assert.Null(wheel.transform.parent);
        Assert.False(wheel.GetComponent<Wheel>().enabled);
        Assert.True(wheel.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.NotNull(wheel.transform.GetChild(0).GetComponent<SphereCollider>());
        Host.Run(0.4f);
        // By 0.4 s only Y position is frozen; by 3.0 s the bus is kinematic.
        Assert.Equal(RigidbodyConstraints.FreezePositionY, bus.GetComponent<Rigidbody>().constraints);
        Host.Run(2.6f);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ABoostPadBoostsForThreeSecondsAndIsGoneAfterTheBusLeaves()
    {
        var body = Body(Play());
        var input = Add<MobileInput>("MobileInput");
        var pad = Add<BoostScript>("BoostPad").gameObject;
        Host.Frame();
        // Touching the pad boosts, leaving it switches the pad off, and the boost ends between 2.9
        // s and 3.1 s.
        Touch(pad, "OnTriggerEnter", body);
        Assert.True(input.boost);
        Touch(pad, "OnTriggerExit", body);
        Assert.False(pad.activeSelf);
        Host.Run(2.9f);
        Assert.True(input.boost);
        Host.Run(0.2f);
        Assert.False(input.boost);
    }

    [Fact]
    public void ANitroPadPushesTheBusWidensTheViewAndLightsUpUntilTheBarIsEmpty()
    {
        var bus = Play();
        var rigidbody = bus.GetComponent<Rigidbody>();
        var nitro = bus.GetComponent<VehicleNitro>();
        // The bar starts half full; touching the pad hides its renderer.
        nitro.nitrobar.fillAmount = 0.5f;
        var pad = Obj("NitroPad", null, "nitro");
        pad.AddComponent<Collider>();
        pad.AddComponent<MeshRenderer>();
        Touch(bus, "OnTriggerEnter", pad);
        Assert.False(pad.GetComponent<MeshRenderer>().enabled);
        // After 1 s the bar is about full, speed is about 10, field of view 80 and ambient light
        // 3.
        Host.Run(1);
        Assert.InRange(nitro.nitrobar.fillAmount, 0.99f, 1);
        Assert.InRange(rigidbody.velocity.magnitude, 9.5f, 10.5f);
        Assert.Equal(80, Camera.main.fieldOfView);
        Assert.Equal(3, RenderSettings.ambientIntensity);
        Touch(bus, "OnTriggerExit", pad);
        Assert.False(pad.activeSelf);
        Host.Run(1);
        // Once off the pad the bar drains about 0.6 in a second and then reaches 0; an empty bar
        // stops the push and restores view 60 and light 1.
        Assert.InRange(nitro.nitrobar.fillAmount, 0.35f, 0.45f);
        Host.Run(1);
        Assert.Equal(0, nitro.nitrobar.fillAmount);
        float speed = rigidbody.velocity.magnitude;
        Host.Run(0.5f);
        Assert.Equal(speed, rigidbody.velocity.magnitude);
        Assert.Equal(60, Camera.main.fieldOfView);
        Assert.Equal(1, RenderSettings.ambientIntensity);
    }

    [Fact]
    public void AnOpponentReachingItsDestinationStopsTurningItsWheels()
    {
        var opponent = Obj("Opponent");
        opponent.AddComponent<splineMove>();
        var rotation = opponent.AddComponent<wheelrotation>();
        rotation.wheels = new[] { Obj("OpponentWheel", opponent) };
        Obj("OpponentBody", opponent).AddComponent<Collider>();
        var destination = Add<CheckCarFinalDestination>("Destination").gameObject;
        Add<Collider>("Car");
        Host.Run(0.5f);
        // A collider that is not an opponent's leaves the wheels turning; the opponent's own body
        // stops them at their current angle.
        Touch(destination, "OnTriggerEnter", GameObject.Find("Car"));
        Assert.True(rotation.enabled);
        float turned = rotation.wheels[0].transform.localEulerAngles.x;
        Assert.True(turned > 0);
        Touch(destination, "OnTriggerEnter", GameObject.Find("OpponentBody"));
        Assert.False(rotation.enabled);
        Host.Run(0.5f);
        Assert.Equal(turned, rotation.wheels[0].transform.localEulerAngles.x);
    }
}
