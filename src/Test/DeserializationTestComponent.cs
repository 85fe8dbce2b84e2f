/*
 * Benchmarks deserialization of a 1000-entry asset dictionary in three formats: BinaryFormatter,
 * protobuf and LitJson. Start builds the output folder under persistentDataPath and sets up
 * serialization, the first Update runs RunMasterTest once and reports the result, and OnDestroy
 * deletes the three files. Each Compare method rebuilds the dictionary, writes every format to its
 * own file, reads it back and deserializes it. The Deserialize methods stamp start and end times
 * into shared fields that the Run methods read right after each pass. Only the deserialize call is
 * timed, not writing, reading or serializing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Core.Initialization;
using UnityEngine;
using LitJson;
using ProtoBuf;

namespace Belsavel.Test {

  /// <summary>
  /// Deserialization test component.
  /// This test will compare the deserialization speeds between the current serialization method of
  /// .bumd files - Binary, and the candidates for replacement - Json and Protobuf. This test will use 
  /// the asset meta data as the dummy for deserialization tests.
  ///
  /// To run this test, make a new gameObject (if your scene with the integration tests is named Integration,
  /// then make a new gameObject named "Integration" under the gameObject "IntegrationTestProject").
  /// On this gameObject, attach a copy of the unity test framework and also
  /// attach a copy of this MonoBehaviour. Make sure to check off "Run in Background" on the testing framework. This test
  /// is strictly not meant to be ran using the test runner, since it has no consistencies for success or failure in the
  /// test.
  /// </summary>
  public class DeserializationTestComponent : MonoBehaviour {
    private const string kBinaryResourceBundle = "Manifest/binaryResourceManifest";
    private const string kProtobufResourceBundle = "Manifest/protobufResourceManifest";
    private const string kJsonResourceBundle = "Manifest/jsonResourceManifest";
    private const string kBinaryResourceManifestFileName = "binaryResourceManifest.bytes";
    private const string kProtobufResourceManifestFileName = "protobufResourceManifest.bytes";
    private const string kJsonResourceManifestFileName = "jsonResourceManifest.bytes";
    private const string kResouceFolder = "Resources";
    private const string kManifestResourcePath = "Manifest";

    /// <summary>
    /// Start and end stamps in milliseconds, from DateTime.Now.Ticks divided by 10000 (a tick is
    /// 100 nanoseconds); each Deserialize method sets its own pair.
    /// </summary>
    private long _binaryStart = 0;
    private long _binaryEnd = 0;
    private long _protobufStart = 0;
    private long _protobufEnd = 0;
    private long _jsonStart = 0;
    private long _jsonEnd = 0;
    private string _mainResourceFolder = string.Empty;
    /// <summary>
    /// True until the first Update has run the tests, so they run once per Start.
    /// </summary>
    private bool _runTestsFlag = true;

    void Start () {
      // Restores all six stamps and the run flag so a restarted component measures from a clean
      // state.
      _binaryStart = _binaryEnd = _protobufStart = _protobufEnd = _jsonStart = _jsonEnd = 0;
      _runTestsFlag = true;
      // All files go under persistentDataPath/Resources, a folder the app can write to on device.
      _mainResourceFolder = Path.Combine(Application.persistentDataPath, kResouceFolder); 
      // Runs before any serialization this component does.
      SharedInit.InitSerialization();
    }
    void Update() {
      if(_runTestsFlag) {
        // RunMasterTest returns true in every case, so this path always passes and the timings
        // only appear in the log.
        if(RunMasterTest()) {
          IntegrationTest.Pass();
        }
        else {
          IntegrationTest.Fail();
        }
        // Cleared after one run so later frames do nothing.
        _runTestsFlag = false;
      }
    }

    void OnDestroy() {
      string manifestPath = Path.Combine(_mainResourceFolder, kManifestResourcePath);
      string binaryManifestPath = Path.Combine(manifestPath, kBinaryResourceManifestFileName);
      string protobufManifestPath = Path.Combine(manifestPath, kProtobufResourceManifestFileName);
      string jsonManifestPath = Path.Combine(manifestPath, kJsonResourceManifestFileName);
      // Removes the three files the passes wrote; the Manifest folder itself stays.
      File.Delete(binaryManifestPath);
      File.Delete(protobufManifestPath);
      File.Delete(jsonManifestPath);
    }

    // sets up the dictionary that represents the actual assetmetadata dictionary.  the only difference is that
    // it is serializable
    // <assetName, AssetMetaInfo>
    private Dictionary<string, AssetMetaInfoMessage> SetupStringAssetMetaInfoDictionary () {
      // Keys are "0" to "999", matching the numbers in each entry's strings.
      Dictionary<string, AssetMetaInfoMessage> dummyDictionary = new Dictionary<string, AssetMetaInfoMessage>();

      // 1000 is about the amount of items the veterans game had at the time.
      int numAssets = 1000;
      // The same array is passed to every entry's constructor.
      byte[] dummyMd5 = { (byte)' ' ,(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',
        (byte)' ' ,(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',
        (byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' ',(byte)' '};

      for(int i = 0; i < numAssets; i++) {
        // For i = 7 the entry under key "7" has name7, path7, bundleName7 and bundleLocation7,
        // with null as the fifth argument.
        dummyDictionary[i.ToString()] = new AssetMetaInfoMessage("name" + i.ToString(), 
                                                            "path" + i.ToString(),
                                                            "bundleName" + i.ToString(),
                                                            "bundleLocation" + i.ToString(),
                                                            null,
                                                            dummyMd5);
      }
      return dummyDictionary;
    }

    public bool RunMasterTest() {
      // Each pass runs all three formats once; twenty passes feed the averages.
      int numFramesToTest = 20;
      float averageBinaryDeserializationTime = 0.0f;
      float averageProtobufDeserializationTime = 0.0f;
      float averageJsonDeserializationTime = 0.0f;

      long binaryTime = 0;
      long protobufTime = 0;
      long jsonTime = 0;
      for(int i = 0; i < numFramesToTest; i++) {
        CompareDeserializationTimesAll();
        // Differences in milliseconds for this pass, read right after
        // CompareDeserializationTimesAll has set the stamps.
        binaryTime = _binaryEnd - _binaryStart;
        protobufTime = _protobufEnd - _protobufStart;
        jsonTime = _jsonEnd - _jsonStart;
        // The floats first hold sums; if twenty binary passes total 80 ms, the division below
        // gives an average of 4.0.
        averageBinaryDeserializationTime += binaryTime;
        averageProtobufDeserializationTime += protobufTime;
        averageJsonDeserializationTime += jsonTime;
      }

      // Division by numFramesToTest, 20 here, turns the sums into per-pass averages in
      // milliseconds.
      averageBinaryDeserializationTime /= numFramesToTest;
      averageProtobufDeserializationTime /= numFramesToTest;
      averageJsonDeserializationTime /= numFramesToTest;

      Debug.Log("Avg binary: " + averageBinaryDeserializationTime + 
                " Avg proto: " + averageProtobufDeserializationTime + 
                " Avg json: " + averageJsonDeserializationTime);
      return true;
    }

    /// <summary>
    /// Tests to make sure protobufs is faster than binary serialization.
    /// </summary>
    /// <returns><c>true</c>, if deserialization for protobuf was faster, <c>false</c> otherwise.</returns>
    public bool RunBinaryVsProtobufTest() {
      // Fifty passes of binary against protobuf only; the json stamps are not touched.
      int numFramesToTest = 50;
      float averageBinaryDeserializationTime = 0.0f;
      float averageProtobufDeserializationTime = 0.0f;

      long binaryTime = 0;
      long protobufTime = 0;
      // Each pass writes and rereads both files, so fifty passes cost fifty rounds of disk I/O,
      // all outside the timing.
      for(int i = 0; i < numFramesToTest; i++) {
        CompareDeserializationTimesBinaryProtobuf();
        binaryTime = _binaryEnd - _binaryStart;
        protobufTime = _protobufEnd - _protobufStart;
        averageBinaryDeserializationTime += binaryTime;
        averageProtobufDeserializationTime += protobufTime;
      }

      averageBinaryDeserializationTime /= numFramesToTest;
      averageProtobufDeserializationTime /= numFramesToTest;

      Debug.Log("Avg binary: " + averageBinaryDeserializationTime + " Avg proto: " + averageProtobufDeserializationTime);
      // Strictly less, so equal averages count as protobuf not being faster.
      return averageProtobufDeserializationTime < averageBinaryDeserializationTime;
    }

    /// <summary>
    /// Tests to make sure json is faster than binary serialization.
    /// </summary>
    /// <returns><c>true</c>, if deserialization for json was faster, <c>false</c> otherwise.</returns>
    public bool RunBinaryVsJsonTest() {
      int numFramesToTest = 50;
      float averageBinaryDeserializationTime = 0.0f;
      float averageJsonDeserializationTime = 0.0f;

      long binaryTime = 0;
      long jsonTime = 0;
      // Same loop shape as above, pairing binary with json.
      for(int i = 0; i < numFramesToTest; i++) {
        CompareDeserializationTimesBinaryJson();
        binaryTime = _binaryEnd - _binaryStart;
        jsonTime = _jsonEnd - _jsonStart;
        averageBinaryDeserializationTime += binaryTime;
        averageJsonDeserializationTime += jsonTime;
      }

      averageBinaryDeserializationTime /= numFramesToTest;
      averageJsonDeserializationTime /= numFramesToTest;

      Debug.Log("Avg binary: " + averageBinaryDeserializationTime + " Avg Json: " + averageJsonDeserializationTime);
      // Equal averages also return false here.
      return averageJsonDeserializationTime < averageBinaryDeserializationTime;
    }

    /// <summary>
    /// Tests whether json is faster than protobufs.
    /// </summary>
    /// <returns><c>true</c>, if deserialization for json was faster, <c>false</c> otherwise.</returns>
    public bool RunProtoVsJsonTest() {
      int numFramesToTest = 50;
      float averageProtobufDeserializationTime = 0.0f;
      float averageJsonDeserializationTime = 0.0f;


      long protobufTime = 0;
      long jsonTime = 0;
      // Protobuf against json for fifty passes; the binary file is not written.
      for(int i = 0; i < numFramesToTest; i++) {
        CompareDeserializationTimesProtobufJson();
        protobufTime = _protobufEnd - _protobufStart;
        jsonTime = _jsonEnd - _jsonStart;
        averageProtobufDeserializationTime += protobufTime;
        averageJsonDeserializationTime += jsonTime;
      }
      averageProtobufDeserializationTime /= numFramesToTest;
      averageJsonDeserializationTime /= numFramesToTest;

      Debug.Log("Avg protobuf: " + averageProtobufDeserializationTime + " Avg Json: "+ averageJsonDeserializationTime);
      // Returns true only when json's average is strictly below protobuf's.
      return averageJsonDeserializationTime < averageProtobufDeserializationTime;
    }

    /// <summary>
    /// Compares the deserialization times for all serialization types.
    /// </summary>
    private void CompareDeserializationTimesAll() {
      // Zeroed so no stamp from an earlier pass survives into this one's readings.
      _binaryStart = _binaryEnd = _protobufStart = _protobufEnd = _jsonStart = _jsonEnd = 0;
      string manifestDirectory = Path.Combine(_mainResourceFolder, kManifestResourcePath);
      // Creates Resources/Manifest under the data folder when missing and does nothing when it
      // already exists.
      Directory.CreateDirectory(manifestDirectory);
      string binaryFileName = Path.Combine(manifestDirectory, kBinaryResourceManifestFileName);
      string protobufFileName = Path.Combine(manifestDirectory, kProtobufResourceManifestFileName);
      string jsonFileName = Path.Combine(manifestDirectory, kJsonResourceManifestFileName);

      // A new dictionary per pass, built before any timing starts.
      Dictionary<string, AssetMetaInfoMessage> dummyDictionary = SetupStringAssetMetaInfoDictionary();

      SerializeAsBinary(binaryFileName, dummyDictionary);
      // Read back from disk so the timed step works on the exact bytes written.
      byte[] dummyBinaryStream = File.ReadAllBytes(binaryFileName);
      DeserializeAsBinary(dummyBinaryStream);

      SerializeAsProtobuf(protobufFileName, dummyDictionary);
      byte[] dummyProtobufStream = File.ReadAllBytes(protobufFileName);
      DeserializeAsProtobuf(dummyProtobufStream);

      // Json goes through text rather than bytes, so it is written and read as a string.
      SerializeAsJson(jsonFileName, dummyDictionary);
      string dummyRawJson = File.ReadAllText(jsonFileName);
      DeserializeAsJson(dummyRawJson);
    }

    /// <summary>
    /// Compares the deserialization times for both binary and protobuf serialization types.
    /// </summary>
    private void CompareDeserializationTimesBinaryProtobuf() {
      _binaryStart = _binaryEnd = _protobufStart = _protobufEnd = 0;
      string manifestDirectory = Path.Combine(_mainResourceFolder, kManifestResourcePath);
      Directory.CreateDirectory(manifestDirectory);
      string binaryFileName = Path.Combine(manifestDirectory, kBinaryResourceManifestFileName);
      string protobufFileName = Path.Combine(manifestDirectory, kProtobufResourceManifestFileName);

      Dictionary<string, AssetMetaInfoMessage> dummyDictionary = SetupStringAssetMetaInfoDictionary();

      // Binary first, then protobuf, each writing, rereading and deserializing its own file.
      SerializeAsBinary(binaryFileName, dummyDictionary);
      byte[] dummyBinaryStream = File.ReadAllBytes(binaryFileName);
      DeserializeAsBinary(dummyBinaryStream);

      SerializeAsProtobuf(protobufFileName, dummyDictionary);
      byte[] dummyProtobufStream = File.ReadAllBytes(protobufFileName);
      DeserializeAsProtobuf(dummyProtobufStream);
    }

    /// <summary>
    /// Compares the deserialization times between binary and json serialization types.
    /// </summary>
    private void CompareDeserializationTimesBinaryJson() {
      // Only the binary and json stamps are cleared; the protobuf pair keeps whatever was last
      // set.
      _binaryStart = _binaryEnd = _jsonStart = _jsonEnd = 0;
      string manifestDirectory = Path.Combine(_mainResourceFolder, kManifestResourcePath);
      Directory.CreateDirectory(manifestDirectory);
      string binaryFileName = Path.Combine(manifestDirectory, kBinaryResourceManifestFileName);
      string jsonFileName = Path.Combine(manifestDirectory, kJsonResourceManifestFileName);

      Dictionary<string, AssetMetaInfoMessage> dummyDictionary = SetupStringAssetMetaInfoDictionary();

      SerializeAsBinary(binaryFileName, dummyDictionary);
      byte[] dummyBinaryStream = File.ReadAllBytes(binaryFileName);
      DeserializeAsBinary(dummyBinaryStream);

      // Json is read back as text, so its timing covers parsing a string rather than reading
      // bytes.
      SerializeAsJson(jsonFileName, dummyDictionary);
      string dummyRawJson = File.ReadAllText(jsonFileName);
      DeserializeAsJson(dummyRawJson);
    }

    /// <summary>
    /// Compares the deserialization times between protobuf and json serialization types.
    /// </summary>
    private void CompareDeserializationTimesProtobufJson() {
      // The binary pair is left as it was; RunProtoVsJsonTest never reads it.
      _protobufStart = _protobufEnd = _jsonStart = _jsonEnd = 0;
      string manifestDirectory = Path.Combine(_mainResourceFolder, kManifestResourcePath);
      Directory.CreateDirectory(manifestDirectory);
      string protobufFileName = Path.Combine(manifestDirectory, kProtobufResourceManifestFileName);
      string jsonFileName = Path.Combine(manifestDirectory, kJsonResourceManifestFileName);

      Dictionary<string, AssetMetaInfoMessage> dummyDictionary = SetupStringAssetMetaInfoDictionary();

      SerializeAsProtobuf(protobufFileName, dummyDictionary);
      byte[] dummyProtobufStream = File.ReadAllBytes(protobufFileName);
      DeserializeAsProtobuf(dummyProtobufStream);

      SerializeAsJson(jsonFileName, dummyDictionary);
      string dummyRawJson = File.ReadAllText(jsonFileName);
      DeserializeAsJson(dummyRawJson);
    }
    
    /// <summary>
    /// Serializes an object as binary.
    /// </summary>
    /// <param name="path">Path to serialize the object at.</param>
    /// <param name="obj">The object to save as a file.</param>
    private void SerializeAsBinary(string path, object obj) {
      // BinaryFormatter writes obj with its whole object graph to the file.
      IFormatter formatter = new BinaryFormatter();
      // FileMode.Create replaces any existing file, so each pass starts from an empty file.
      using(FileStream asset = new FileStream(path, FileMode.Create, FileAccess.ReadWrite) ) {
        formatter.Serialize(asset, obj);
      }
    }
    
    /// <summary>
    /// Deserializes an object as binary.
    /// </summary>
    /// <param name="bytes">A byte stream of the object.</param>
    private void DeserializeAsBinary(byte[] bytes) {
      // A fresh formatter each call; only its Deserialize falls inside the timing.
      IFormatter formatter = new BinaryFormatter();
      // The stream is built before the start stamp, so its setup is not timed.
      using(Stream asset = new MemoryStream(bytes)) {
        // Integer division truncates, so a deserialization shorter than the clock's step can read
        // as 0 ms.
        _binaryStart = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        Dictionary<string, AssetMetaInfoMessage> dummyMetaMessage = 
          formatter.Deserialize(asset) as Dictionary<string, AssetMetaInfoMessage>;
        _binaryEnd = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        // Cleared after the end stamp, so emptying the dictionary is not timed.
        dummyMetaMessage.Clear();
      }
    }
    
    /// <summary>
    /// Serializes an object as protobuf.
    /// </summary>
    /// <param name="path">Path to serialize the object at.</param>
    /// <param name="obj">The object to save as a file.</param>
    private void SerializeAsProtobuf(string path, object obj) {
      // The dictionary is put in the data field of a wrapper message, whose Serialize supplies the
      // bytes; the as-cast gives null for any other type of obj.
      AssetMetaInfoDictionaryMessage serializationDictionary = new AssetMetaInfoDictionaryMessage();
      serializationDictionary.data = obj as Dictionary<string, AssetMetaInfoMessage>;
      byte[] arrangedBytes = serializationDictionary.Serialize();
      // WriteAllBytes creates or overwrites the file at path.
      File.WriteAllBytes(path, arrangedBytes);
    }
    
    /// <summary>
    /// Deserializes an object as protobuf.
    /// </summary>
    /// <param name="bytes">A byte stream of the object.</param>
    private void DeserializeAsProtobuf(byte[] bytes) {
      // Timing covers just the Deserialize call on the byte array.
      _protobufStart = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
      AssetMetaInfoDictionaryMessage dummyMetaMessage =
        ProtobufMessage.Deserialize<AssetMetaInfoDictionaryMessage>(bytes);
      _protobufEnd = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
      // The entries are held in the wrapper's data field, so that is what gets cleared.
      dummyMetaMessage.data.Clear();
    }
    
    /// <summary>
    /// Serializes an object as json.
    /// </summary>
    /// <param name="path">Path to serialize the object at.</param>
    /// <param name="obj">The object to save as a file.</param>
    private void SerializeAsJson(string path, object obj) {
      // LitJson writes the dictionary as one JSON object keyed by the asset keys.
      string rawJson = LitJson.JsonMapper.ToJson(obj);
      // WriteAllText creates or overwrites the file, like the other two writers.
      File.WriteAllText(path, rawJson);
    }
    
    /// <summary>
    /// Deserializes an object as json.
    /// </summary>
    /// <param name="rawJson">The raw json text of the object.</param>
    private void DeserializeAsJson(string rawJson) {
      _jsonStart = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
      // Parses the text back into a new dictionary of the same type, inside the timed span.
      Dictionary<string, AssetMetaInfoMessage> dummyMetaMessage = JsonMapper.ToObject<Dictionary<string, AssetMetaInfoMessage>>(rawJson);
      _jsonEnd = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
      dummyMetaMessage.Clear();
    }
  }
}
