/*
 * Tests check three things: the TMP digit and phone-number validators, how the SDK's UserInfo and
 * PurchaseInfo read Java-style getters through AndroidJavaObject, and the Joystick's axis values
 * and centre under each JoystickType and AxisOptions. The Stick helper builds a fresh joystick,
 * touches it and then drags it for each joystick case.
 */
using System;
using com.brirevio.sdk;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine and the scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    [Fact]
    public void DigitValidatorAppendsDigitsOnly()
    {
        string text = "12";
        int caret = 2;
        // Starting from "12" with the caret at 2, '3' is accepted and appended, while 'a' returns
        // char 0 and leaves text and caret as they were.
        Assert.Equal('3', new TMP_DigitValidator().Validate(ref text, ref caret, '3'));
        Assert.Equal((char)0, new TMP_DigitValidator().Validate(ref text, ref caret, 'a'));
        Assert.Equal(("123", 3), (text, caret));
    }

    [Fact]
    public void PhoneNumberValidatorFormatsTenDigits()
    {
        string text = "";
        int caret = 0;
        // Ten digits become "(123) 456-7890" with the caret at its end (14), and the 'x' and the
        // eleventh digit change nothing.
        foreach (char ch in "1234567890x1")
            new TMP_PhoneNumberValidator().Validate(ref text, ref caret, ch);
        Assert.Equal(("(123) 456-7890", 14), (text, caret));
    }

    class JavaUser
    {
        /// <summary>
        /// The camel-case getters are what FromJavaObject reads through the wrapping
        /// AndroidJavaObject.
        /// </summary>
        public string getUserId() => "u1";
        public string getUserName() => "Ann";
        public string getUserToken() => "t9";
    }

    class JavaPurchase
    {
        public string getItemType() => "inapp";
        public string getCpOrderId() => "o7";
        public string getProductId() => "gems";
        public string getExtension() => "x";
    }

    [Fact]
    public void SdkDataComesFromTheJavaGetters()
    {
        UserInfo user = UserInfo.FromJavaObject(new AndroidJavaObject(new JavaUser()));
        Assert.Equal(("u1", "Ann", "t9"), (user.userId, user.userName, user.userToken));
        PurchaseInfo purchase = PurchaseInfo.FromJavaObject(new AndroidJavaObject(new JavaPurchase()));
        Assert.Equal(("inapp", "o7", "gems", "x"), (purchase.itemType, purchase.cpOrderId, purchase.productId, purchase.extension));
    }

    /// <summary>A stick centred on (0, 0) with radius 100, touched at (x, y) and dragged to (800, 900):
    /// its axes and its centre, rounded.</summary>
    static double[] Stick(JoystickType type, AxisOptions axes, float x, float y)
    {
        Joystick stick = new GameObject().AddComponent<Joystick>();
        stick.joystickType = type;
        stick.axisOptions = axes;
        stick.OnPointerDown(new PointerEventData { position = new Vector2(x, y) });
        stick.OnDrag(new PointerEventData { position = new Vector2(800, 900) });
        // Values are rounded to three places so the expected doubles compare exactly.
        return Array.ConvertAll(new[] { stick.Horizontal, stick.Vertical, stick.transform.position.x, stick.transform.position.y }, v => Math.Round(v, 3));
    }

    [Fact]
    public void JoystickStaysInTheUnitCircleAndMovesItsCentreByType()
    {
        Joystick stick = new GameObject().AddComponent<Joystick>();
        stick.OnPointerDown(new PointerEventData { position = new Vector2(30, -40) });
        // The offset (30, -40) divided by radius 100 gives the axes.
        Assert.Equal((0.3f, -0.4f), (stick.Horizontal, stick.Vertical));
        stick.OnPointerUp(new PointerEventData());
        Assert.Equal((0f, 0f), (stick.Horizontal, stick.Vertical));

        // The drag offset (800, 900) has length about 1204.2, so it normalises to (0.664, 0.747).
        Assert.Equal(new[] { 0.664, 0.747, 0, 0 }, Stick(JoystickType.Fixed, AxisOptions.Both, 0, 0));
        // With one axis kept, the other is zeroed and 800 clamps to 1.
        Assert.Equal(new[] { 1.0, 0, 0, 0 }, Stick(JoystickType.Fixed, AxisOptions.Horizontal, 0, 0));
        Assert.Equal(new[] { 0, 1.0, 0, 0 }, Stick(JoystickType.Fixed, AxisOptions.Vertical, 0, 0));
        // Floating recentres on the touch at (500, 500), so the offset is (300, 400) with length
        // 500.
        Assert.Equal(new[] { 0.6, 0.8, 500, 500 }, Stick(JoystickType.Floating, AxisOptions.Both, 500, 500));
        // Dynamic pulls the centre along (0.6, 0.8) by the 400 beyond the radius, moving it by
        // (240, 320).
        Assert.Equal(new[] { 0.6, 0.8, 740, 820 }, Stick(JoystickType.Dynamic, AxisOptions.Both, 500, 500));
    }
}
