using System.Collections.Generic;

namespace LanvaTia.App.Core.Analytic
{
	/// <summary>
	/// LogEvent overloads differ only in value type; C# picks one by the argument's static type, so
	/// 3 goes to int, 3f to float and 3.0 to double.
	/// </summary>
	public interface IAnalytic
	{
		/// Generic endpoint for game analytics from the game.
		/// 
		/// A screen is usually a completely new frame of resources representing features that are focused or highlighted.
		/// <param name="sceneName">Screen name.</param>
		void LogScreen (string sceneName);

		/// Generic endpoint for game analytics from the game.
		/// 
		/// A card or event is usually a more discrete feature cue in the UI intended to specifically help player progress the game in that exact moment.
		/// <param name="eventName">EventName.</param>
		void LogEvent (string eventName);

		/// Generic endpoint for game analytics from the game.
		/// 
		/// A card or event is usually a more discrete feature cue in the UI intended to specifically help player progress the game in that exact moment.
		/// <param name="eventName">EventName.</param>
		/// <param name="paramName">Parameter name.</param>
		/// <param name="value">Value.</param>
		void LogEvent (string eventName, string paramName, string value);

		/// Generic endpoint for game analytics from the game.
		/// 
		/// A card or event is usually a more discrete feature cue in the UI intended to specifically help player progress the game in that exact moment.
		/// <param name="eventName">EventName.</param>
		/// <param name="paramName">Parameter name.</param>
		/// <param name="value">Value.</param>
		void LogEvent (string eventName, string paramName, int value);

		/// Generic endpoint for game analytics from the game.
		/// 
		/// A card or event is usually a more discrete feature cue in the UI intended to specifically help player progress the game in that exact moment.
		/// <param name="eventName">EventName.</param>
		/// <param name="paramName">Parameter name.</param>
		/// <param name="value">Value.</param>
		void LogEvent (string eventName, string paramName, float value);

		/// Generic endpoint for game analytics from the game.
		/// 
		/// A card or event is usually a more discrete feature cue in the UI intended to specifically help player progress the game in that exact moment.
		/// <param name="eventName">EventName.</param>
		/// <param name="paramName">Parameter name.</param>
		/// <param name="value">Value.</param>
		void LogEvent (string eventName, string paramName, double value);


		/// Generic endpoint for game analytics from the game.
		/// 
		/// A card or event is usually a more discrete feature cue in the UI intended to specifically help player progress the game in that exact moment.
		/// <param name="eventName">EventName.</param>
		/// <param name="eventData">Key and Value pair in Dictionary type.</param>
		void LogCustomEvent (string eventName, Dictionary<string, object> eventData);

		/// Analytics Helper Methods (obsolete)
		void SendAnalyticsEvent (string eventName, string st1, string st2, string st3, string value, params string[] customParameters);

		/// Analytic purchase event
		/// <param name="productID">Product idf.</param>
		/// <param name="usdPrice">Base price in USD for item being purchased, as number without currency symbol.</param>
		/// <param name="transactionTimeInMillis">Ttime of transaction in unix timestamp.</param>
		/// <param name="transactionID">The receipt of this transaction</param>
		/// <param name="customParameters">Custom parameters.</param>
		void SendPurchaseEvent (string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters);

		/// <summary>
		/// Raises the resume from background event.
		/// </summary>
		void OnResumeBackground ();
	}
}
