using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class TrackTests : GameTest
{
    [Fact]
    public void PassingACheckpointSwitchesOnTheNextUntilNoneIsLeft()
    {
        var bus = Play();
        var holder = GameObject.Find("Checkpoints").transform;
        var second = holder.GetChild(1).gameObject;
        Touch(bus, "OnTriggerEnter", GameObject.Find("Gate"));
        Assert.False(GameObject.Find("Checkpoint1"));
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
        bus.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
        Host.Frame();
        bus.SendMessage("OnCollisionEnter", new Collision(opponent));
        Assert.False(mover.stopped);
        bus.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 25);
        Host.Frame();
        bus.SendMessage("OnCollisionEnter", new Collision(opponent));
        Assert.True(mover.stopped);
    }

    FinalPositionScript Parking()
    {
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
        Touch(parking.gameObject, "OnTriggerEnter", bus);
        Assert.True(parking.parkingImage.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.InRange(parking.parkingImage.fillAmount, 0.4f, 0.6f);
        Host.Run(0.6f);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(GameObject.Find("Parking Camera"));
        Assert.False(GameObject.Find("Main Camera"));
        Host.Run(1.5f);
        var passenger = GameObject.Find("Passenger");
        Assert.True(passenger.GetComponent<Animator>().GetBool("walk"));
        Assert.Equal(0, PlayerPrefs.GetInt("UserCash"));
        Touch(passenger, "OnTriggerEnter", bus);
        Host.Frame();
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Host.Run(4.5f);
        Assert.True(GameObject.Find("GameCompleteDialog"));
    }
}
