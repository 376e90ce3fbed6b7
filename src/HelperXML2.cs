using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Collections;
using System.IO;


public class HelperXML2
{

    /// <summary>
    /// Path of the streaming-assets file that VCLoadXMLManager fetches; it is set each time the
    /// coroutine runs.
    /// </summary>
    static private string filePath = string.Empty;
    static private string all = string.Empty;
    static private WWW wwwFileXml;
    /// <summary>
    /// Sets the Star element of the Item whose ID element equals ID, then saves and reloads. For ID
    /// 3 and Star 2 the XPath becomes Groupsss/Item[ID=3]/Star, the node text becomes "2" and the
    /// file is written back. Nothing happens until LoadXMLData has created the file.
    /// </summary>
    public static void VCUpdate(int ID, int Star)
    {
        string path = Application.persistentDataPath + "/Xml.xml";
        XmlDocument xDoc = new XmlDocument();
        // A null resolver keeps XmlDocument from fetching any external DTD or entity while it
        // loads.
        xDoc.XmlResolver = null;
        if (File.Exists(path))
        {
            xDoc.Load(path);
            XmlNode newElement = xDoc.SelectSingleNode("Groupsss/Item[ID=" + ID + "]/Star");

            newElement.InnerText = Star.ToString();
            xDoc.Save(path);
            // Reparsing the saved file replaces GameData2.ListIQ, so readers of the list see the
            // new star count without a restart.
            LoadXMLData();
        }
    }


    /// <summary>
    /// Being an IEnumerator, this only runs through StartCoroutine on a MonoBehaviour; it yields on
    /// the WWW request and then builds the list from the downloaded text the same way LoadXMLData
    /// does.
    /// </summary>
    private static IEnumerator VCLoadXMLManager()
    {
        filePath = Application.streamingAssetsPath + "/Stars.xml";
        WWW fileXml = new WWW(filePath);
        while (!fileXml.isDone)
        {
            yield return fileXml;//这个方法就是异步读取文件
            all = fileXml.text;

            List<GameInfoModel> ListIQ = new List<GameInfoModel>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(all);//读取xml字符串
            XmlNodeList nodelist = xmlDoc.SelectNodes("/Groupsss/Item");
            if (nodelist != null)
            {
                foreach (XmlNode item in nodelist)
                {
                    //读取具体内部的节点。
                    GameInfoModel model = new GameInfoModel();
                    model.Id = Convert.ToInt32(item.SelectSingleNode("ID").InnerText);
                    model.Question = (item.SelectSingleNode("Question")).InnerText;
                    model.Star = Convert.ToInt32((item.SelectSingleNode("Star")).InnerText);
                    model.Time = Convert.ToSingle((item.SelectSingleNode("Times")).InnerText);
                    model.TestType = (item.SelectSingleNode("TestType")).InnerText;
                    model.SceneName = (item.SelectSingleNode("SceneNames")).InnerText;

                    ListIQ.Add(model);
                }
            }
            GameData2.ListIQ = ListIQ;
        }
    }

    /// <summary>
    /// Rebuilds GameData2.ListIQ from the persistent file, one GameInfoModel per Item in document
    /// order, so list position n-1 holds the n-th Item in the file, not necessarily the Item whose
    /// ID is n.
    /// </summary>
    public static void LoadXMLData()
    {
        string path = Application.persistentDataPath + "/Xml.xml";
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;
        if (File.Exists(path))
        {
            xDoc.Load(path);

            List<GameInfoModel> ListIQ = new List<GameInfoModel>();
            // Children are looked up by element name, so their order inside an Item does not
            // matter.
            XmlNodeList nodelist = xDoc.SelectNodes("/Groupsss/Item");
            if (nodelist != null)
            {
                foreach (XmlNode item in nodelist)
                {
                    //读取具体内部的节点。
                    GameInfoModel model = new GameInfoModel();
                    // A missing child element makes SelectSingleNode return null and InnerText
                    // throw, and non-numeric ID, Star or Times text makes Convert throw; either
                    // way the exception comes before ListIQ is reassigned.
                    model.Id = Convert.ToInt32(item.SelectSingleNode("ID").InnerText);
                    model.Question = (item.SelectSingleNode("Question")).InnerText;
                    model.Star = Convert.ToInt32((item.SelectSingleNode("Star")).InnerText);
                    model.Time = Convert.ToSingle((item.SelectSingleNode("Times")).InnerText);
                    model.TestType = (item.SelectSingleNode("TestType")).InnerText;
                    model.SceneName = (item.SelectSingleNode("SceneNames")).InnerText;
                 
                    ListIQ.Add(model);
                }
            }
            GameData2.ListIQ = null;
            GameData2.ListIQ = ListIQ;
        }
        else
        {
            // Default contents written on first run: nine Items with IDs 1 to 9, each Star at 0,
            // each naming a scene and a Times value.
            string xmlstr =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                "<Groupsss>\r\n" +
                "<Item>\r\n" +
                "<ID>1</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Question>在60秒内找出两个图片4个不同的地方</Question>\r\n" +
                "<TestType>分类：观察力</TestType>\r\n" +
                "<Times>60</Times>\r\n" +
                "<SceneNames>Test_A_6_1</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>2</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Times>60</Times>\r\n" +
                "<Question>妈妈让我去超市买东西，我们要记住要买的所有东西哦</Question>\r\n" +
                "<TestType>分类：记忆力</TestType>\r\n" +
                "<SceneNames>Test_A_1_2</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>3</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Question>给物体分类，考验你的反应速度</Question>\r\n" +
                "<TestType>分类：事物认知</TestType>\r\n" +
                "<Times>3600</Times>\r\n" +
                "<SceneNames>Test_A_6_3</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>4</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Times>120</Times>\r\n" +
                "<Question>在30秒内记住玩具摆放的位置，把他们放回原位</Question>\r\n" +
                "<TestType>分类：记忆力</TestType>\r\n" +
                "<SceneNames>Test_A_4_2</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>5</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Times>60</Times>\r\n" +
                "<Question>桌子上的5种工具，有一种和其他四种不一样，把它找出来吧</Question>\r\n" +
                "<TestType>分类：观察分析</TestType>\r\n" +
                "<SceneNames>Test_A_2_3</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>6</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Question>在60秒内找出两个图片4个不同的地方</Question>\r\n" +
                "<TestType>分类：观察力</TestType>\r\n" +
                "<Times>60</Times>\r\n" +
                "<SceneNames>Test_A_6_2</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>7</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Question>在20秒内记住所有图片中的物体，然后找出来。</Question>\r\n" +
                "<TestType>分类：记忆力</TestType>\r\n" +
                "<Times>60</Times>\r\n" +
                "<SceneNames>Test_A_1_1</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>8</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Times>60</Times>\r\n" +
                "<Question>观察动物的特征，根据特点把他们关联起来</Question>\r\n" +
                "<TestType>分类：观察力</TestType>\r\n" +
                "<SceneNames>Test_A_2_1</SceneNames>\r\n" +
                "</Item>\r\n" +
                "<Item>\r\n" +
                "<ID>9</ID>\r\n" +
                "<Star>0</Star>\r\n" +
                "<Times>60</Times>\r\n" +
                "<Question>通过前两个天平的规律，推算出一个菠萝等于多少个橙子</Question>\r\n" +
                "<TestType>分类：计算能力</TestType>\r\n" +
                "<SceneNames>Test_A_3_3</SceneNames>\r\n" +
                "</Item>\r\n" +
                "</Groupsss>";
            StringReader sr = new StringReader(xmlstr);

            xDoc.Load(sr);
            xDoc.Save(path);
            // The second call finds the file just saved and takes the parsing branch, so the
            // recursion goes one level deep as long as Save succeeds.
            LoadXMLData();
        }
        
    }
  
}
