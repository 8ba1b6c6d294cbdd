/*
 * Defines two loggers and a column helper. ContourLog writes one nineteen-value row per contour
 * trial, passing enums directly and writing the distractor and gabor data as JSON strings.
 * SpawnLog writes one row per spawned stimulus. Each row starts with an integer stimulus type and
 * a shared prefix of id, block, trial, type, position and spawn time, followed by kind-specific
 * fields. Its column lists come from GetColumns, keyed by each StimulusLogType's integer value, so
 * the spawn rows and GetColumns must change together.
 */
using System;
using LightJson;
using UnityEngine;

using RALNOFEN.Utility;
using RALNOFEN.IO.Logging;

namespace Vision {
	public class ContourLog : Logger {

		override public string Name { get { return "ContourLog"; } }

		public ContourLog() : base(ApplicationData.Name, ApplicationData.Version,
			RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
			SettingsMenu.BatteryNumber, new int[] {SettingsMenu.RunNumber}, Study.RALNOFENScience.PushLogs, "|") { }

		/// <summary>
		/// The value order must match the nineteen names in ConstructColumnMapping. Shape,
		/// interaction and medal are enums, which implement IConvertible and so fit the array
		/// directly.
		/// </summary>
		public void LogContour(int trial, ContourClass shape, int inducers, float orientationJitter, float spatialJitter, float orientation, float x, float y, float w, float h, float perimeter, ContourInteraction interaction, float pressX, float pressY, Medal medal, double presentationTime, double endTime, JsonObject distractor, JsonArray gabors) {
			this.PushLine(new IConvertible[] {
				trial, shape, inducers, orientationJitter, spatialJitter, orientation, x, y, w, h, perimeter, interaction, pressX, pressY, medal, presentationTime, endTime, JsonValueToString(distractor), JsonValueToString(gabors)
			});
		}

		protected override JsonObject ConstructColumnMapping() {
			JsonObject mapping = new JsonObject();
			mapping.Add("default", new JsonArray {
				"trial", "shape", "inducers", "orientationJitter", "spatialJitter", "orientation", "x", "y", "w", "h", "perimeter", "interaction", "pressX", "pressY", "medal", "presentationTime", "endTime", "distractor", "gabors"
			});
			return mapping;
		}

		protected override JsonObject ConstructValueMapping() {
			JsonObject mapping = new JsonObject();
			return mapping;
		}

	}

	public class SpawnLog : Logger {

		override public string Name { get { return "StimSpawn"; } }

		public SpawnLog() : base(ApplicationData.Name, ApplicationData.Version,
			RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
			SettingsMenu.BatteryNumber, new int[] {SettingsMenu.RunNumber}, Study.RALNOFENScience.PushLogs, "|") { }

		public void LogSpawnedGabor(int id, int block, int trial, ObjectType type, float posX, float posY, float spatialFrequency, float contrast, float orientation, float offset) {
			// Gabor rows are the only ones that log the caller's ObjectType, cast to int; the
			// other spawn methods write a fixed 1 in the type column.
			this.PushLine(new IConvertible[] {
				0, id, block, trial, (int)type, posX, posY, Epoch.Time, spatialFrequency, contrast, orientation, offset
			});
		}

		public void LogSpawnedShape(int id, int block, int trial, float posX, float posY, float contrast, float orientation, bool positivePolarity, int shapeNumber) {
			this.PushLine(new IConvertible[] {
				1, id, block, trial, 1, posX, posY, Epoch.Time, contrast, orientation, positivePolarity, shapeNumber
			});
		}

		public void LogSpawnedGaussian(int id, int block, int trial, float posX, float posY, float contrast, bool positivePolarity) {
			// Ten values: the eight shared fields plus contrast and polarity, matching the
			// Gaussian list in GetColumns.
			this.PushLine(new IConvertible[] {
				2, id, block, trial, 1, posX, posY, Epoch.Time, contrast, positivePolarity
			});
		}

		public void LogSpawnedScratchyNoise(int id, int block, int trial, float posX, float posY, float contrast, float orientation) {
			this.PushLine(new IConvertible[] {
				4, id, block, trial, 1, posX, posY, Epoch.Time, contrast, orientation
			});
		}

		public void LogSpawnedNoise(int id, int block, int trial, float posX, float posY, float spatialFrequency, float contrast) {
			this.PushLine(new IConvertible[] {
				3, id, block, trial, 1, posX, posY, Epoch.Time, spatialFrequency, contrast
			});
		}

		protected override JsonObject ConstructColumnMapping() {
			var mapping = new JsonObject();
			// Adds one column list per enum value, keyed by that value as a decimal string; a
			// member with value 2 gets the key "2".
			foreach (StimulusLogType type in EnumUtility.ToEnumerable<StimulusLogType>(true)) {
				mapping.Add(((int)type).ToString(), type.GetColumns());
			}
			return mapping;
		}
		protected override JsonObject ConstructValueMapping() {
			JsonObject mapping = new JsonObject();
			// Adds value tables for the stimulus_type and type columns, built from the two enums
			// by EnumUtility.
			mapping.Add("stimulus_type", EnumUtility.ToJsonObject<StimulusLogType>("", true));
			mapping.Add("type", EnumUtility.ToJsonObject<ObjectType>("", true));
			return mapping;
		}
	}

	public static class StimulusLogTypeUtility {
		/// <summary>
		/// Starts from the eight columns every spawn row shares and appends the kind-specific ones.
		/// Gabor, for example, yields twelve names, matching the twelve values LogSpawnedGabor
		/// pushes.
		/// </summary>
		public static JsonArray GetColumns(this StimulusLogType type) {
			JsonArray columns = new JsonArray {
				"stimulus_type", "id", "block", "trial", "type", "x", "y", "spawn_time"
			};
			switch (type) {
			case StimulusLogType.Gabor:
				columns.Add("spatial_frequency");
				columns.Add("contrast");
				columns.Add("orientation");
				columns.Add("offset");
				break;
			case StimulusLogType.Shape:
				columns.Add("contrast");
				columns.Add("orientation");
				columns.Add("positive_polarity");
				columns.Add("shape_number");
				break;
			case StimulusLogType.Gaussian:
				columns.Add("contrast");
				columns.Add("positive_polarity");
				break;
			case StimulusLogType.Noise:
				columns.Add("spatial_frequency");
				columns.Add("contrast");
				break;
			case StimulusLogType.ScratchyNoise:
				columns.Add("contrast");
				columns.Add("orientation");
				break;
			// An unrecognized type is reported through Debug.LogError and still returns the eight
			// shared columns, so the mapping gets an entry instead of throwing.
			default:
				Debug.LogError(string.Format("Unrecognized StimulusLogType: {0}", type));
				break;
			}
			return columns;
		}
	}
}
