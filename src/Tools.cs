/*
 * Static helpers for a Unity game, mostly built on the DataManager._Instance config tables and the
 * UiManager._Instance scene state. They read and write text files under AccountStr, keep the
 * account list as JSON, and build MD5 signatures and file hashes. They also frame byte packets
 * with a marker and a length, spawn configured objects with their attachments, write moved or
 * removed objects back into the current account's save data, and map ids to icons, names and text.
 * Static fields carry state between calls: AccountStr must be set before any file access, tad is
 * consumed by the next Generate call, and Temp, path and ObjTag hold what the latest Generate call
 * chose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Globalization;
using Newtonsoft.Json;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Tools : MonoBehaviour
{
    /// <summary>
    /// Holds the most recent model built by Generate. The material, weapon and ornament steps in
    /// Generate parent their models to it, and it still points at the last model after Generate
    /// returns.
    /// </summary>
    public static GameObject Temp;
    /// <summary>
    /// Resource folder prefix that Generate picks from the object's Type and puts before model
    /// names. Being static, it keeps the previous call's value when Type is not 1 to 5.
    /// </summary>
    public static string path;
    /// <summary>
    /// Tag name picked by Generate next to path, with the same carry-over from an earlier call.
    /// </summary>
    public static string ObjTag;
    /// <summary>
    /// 读取本地文件内容
    /// </summary>
    public static string LoadFile(string infoPath)
    {//文件名字
        string dataStr;
        // Resolves infoPath relative to AccountStr, so AccountStr must be set before the first
        // call. A missing file gives null rather than an empty string, so callers must check for
        // it.
        string path_1 = Path.Combine(AccountStr, infoPath);
        if (System.IO.File.Exists(path_1))
        {
            // Reads the whole file with StreamReader's default UTF-8 decoding, which also skips a
            // byte order mark if one is present.
            StreamReader sr = new StreamReader(path_1);
            dataStr = sr.ReadToEnd();
            sr.Close();
            return dataStr;
        }
        return null;
    }



    /*将字符串写入本地文本文件中*/
    public static void Save(string infoPath, string informatin)
    {//文件名字
        // Uses the same base directory as LoadFile, so a string saved here under a name is what
        // LoadFile returns for that name.
        string path_1 = Path.Combine(AccountStr, infoPath);
        if (!System.IO.File.Exists(path_1))
        {

            // New file: FileMode.Create with Encoding.UTF8, which writes a UTF-8 byte order mark
            // before the text.
            FileStream fs = new FileStream(path_1, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
            string ContentStr = informatin;
            sw.Write(ContentStr);

            sw.Flush();//清空缓冲区
            sw.Close();
            fs.Close();

        }
        else
        {
            //有文件,重新写入
            StreamWriter sw = System.IO.File.CreateText(path_1);
            // Existing file: CreateText has already truncated it and opened a UTF-8 writer without
            // a byte order mark, so all old content is replaced. LoadFile reads both forms back as
            // the same text.
            sw.Write(informatin);
            sw.Flush();//清空缓冲区
            sw.Close();
            sw.Dispose();

        }
    }
    /// <summary>
    /// Replaces the first entry in DataManager's acc list whose Account equals ACC.Account, then
    /// writes the whole list as JSON to Accout.txt under AccountStr. If no entry matches, nothing
    /// is changed or written, so a new account is not added here.
    /// </summary>
    public static void UpdateAccount(AcctonModel ACC)
    {
        for (int i = 0; i < DataManager._Instance.acc.Count; i++)
        {
            if (DataManager._Instance.acc[i].Account == ACC.Account)
            {
                DataManager._Instance.acc[i] = ACC;
                // Serializing after the replacement keeps the file a copy of the full in-memory
                // list, not just the changed entry.
                var json = JsonConvert.SerializeObject(DataManager._Instance.acc);
                Save("Accout.txt", json);
                break;
            }
        }


    }

    /// <summary>
    /// Moving the panel to the last sibling makes Unity UI draw it after, and so above, its
    /// siblings under the same parent. The GameObject layer is not touched.
    /// </summary>
    public static void ChangeLayer(GameObject panel)
    {

        panel.transform.SetAsLastSibling();
    }
    /// <summary>
    /// Concatenates platform, version, data, timestamp and key in that order and returns the MD5
    /// hex in lowercase. Example: d "abc" and t 123 with the defaults hash "Androidv1abc123"
    /// followed by k. Any change to the order or to a default changes every signature, so the
    /// receiving side must build the same string.
    /// </summary>
    public static string Encryption(string d, long t, string v = "v1", string p = "Android", string k = "YOUR_API_SIGN_KEY")
    {
        return GreateMD5(p + v + d + t + k).ToLower();

    }

    /// <summary>
    /// Uses the same scheme without the platform part and keeps GreateMD5's uppercase hex. For
    /// equal inputs its result therefore differs from Encryption both by the missing prefix and by
    /// letter case.
    /// </summary>
    public static string ReEncryption(string d, long t, string v = "v1", string k = "YOUR_API_SIGN_KEY")
    {

        return GreateMD5(v + d + t + k);

    }

    /// <summary>
    /// Milliseconds since the Unix epoch in UTC, independent of the local time zone. The cast drops
    /// fractional milliseconds, and the method returns milliseconds, not seconds.
    /// </summary>
    public static long GetTimestamp()
    {
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime dtNow = DateTime.UtcNow;
        TimeSpan toNow = dtNow.Subtract(dt);
        return (long)toNow.TotalMilliseconds; //除1000转成秒
    }
    /// <summary>
    /// Hashes the file's bytes while streaming them and returns 32 lowercase hex characters. A
    /// missing file throws from the FileStream constructor instead of returning null.
    /// </summary>
    public static string GetFileMd5(string filePath)
    {
        byte[] retVal;
        using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        using (System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
        {
            retVal = md5.ComputeHash(file);
        }

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < retVal.Length; i++)
        {
            sb.Append(retVal[i].ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Hashes the UTF-8 bytes of msg and returns 32 uppercase hex characters ("X2"). This is why
    /// Encryption lowers the case and ReEncryption does not.
    /// </summary>
    public static string GreateMD5(string msg)
    {
        MD5 md5 = MD5.Create();
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(msg);
        byte[] data = md5.ComputeHash(bytes);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < data.Length; i++)
        {
            sb.Append(data[i].ToString("X2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Frames a payload as three little-endian parts: the int marker 10 (4 bytes), the payload
    /// length (4 bytes), then the payload. Example: the 3 bytes AA BB CC become 0A 00 00 00 03 00
    /// 00 00 AA BB CC, 11 bytes in all, which is the layout DecodePackets expects.
    /// </summary>
    public static byte[] EncodePacket(byte[] data)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // The literal is an int, so Write(int) emits four bytes. Writing a single byte
                // here would break the 8-byte header that DecodePackets reads.
                writer.Write(10);
                writer.Write(data.Length);
                writer.Write(data);
                // GetBuffer returns the stream's whole internal array, which can be longer than
                // the written data, so only ms.Length bytes are copied out.
                byte[] array = new byte[ms.Length];
                Buffer.BlockCopy(ms.GetBuffer(), 0, array, 0, (int)ms.Length);
                return array;
            }
        }
    }

    /// <summary>
    /// Takes one framed packet from the front of a receive buffer. It returns null and leaves data
    /// untouched when the buffer has fewer than 8 bytes, no marker, or an incomplete body. On
    /// success it returns the body and replaces data with the bytes after it, dropping anything
    /// before the marker. Call it in a loop until it returns null to drain several packets.
    /// </summary>
    public static byte[] DecodePackets(ref List<byte> data)
    {
        if (data.Count < 8)
        {
            return null;
        }
        // The reader works on a copy of the list, so the early returns below never change the
        // caller's buffer.
        using (MemoryStream ms = new MemoryStream(data.ToArray()))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                int begin = 0;
                // Reads 4 bytes as a little-endian int, then steps back 3, so each miss moves the
                // start forward by one byte. Example: for FF 0A 00 00 00 …, the first read is FF
                // 0A 00 00, which is not 10, so the start moves to offset 1. The next read is 0A
                // 00 00 00, which stops the loop with Position at 2.
                while (begin != 10)
                {
                    // 开始前4个字节猜测为包头标识符
                    if (ms.Length - ms.Position < 4)
                    {
                        return null;
                    }
                    begin = reader.ReadInt32();
                    ms.Position -= 3L; // 检查包头发现每次递增一点判断
                }
                // Undoes the last step back, leaving Position just after the 4-byte marker, where
                // the length field begins (offset 5 in the example above).
                ms.Position += 3L; // 最后决定一次性增加3个字节
                                   // 接下来四个个字节代表数包体数据长度
                if (ms.Length - ms.Position < 4)
                {
                    return null;
                }
                int length = reader.ReadInt32();
                // 读取包体长度看看剩余数据是否不满足则返回
                int remain = (int)(ms.Length - ms.Position);
                // The body has not fully arrived: return null so more bytes can be appended to
                // data and the call retried.
                if (length > remain)
                {
                    return null;
                }
                // 数据足够的话就读取数据
                byte[] body = reader.ReadBytes(length);

                // 读取后剩下数据长度
                int dataRemain = remain - length;
                // Everything after the body is kept, and it may already contain the next packet's
                // header.
                byte[] dataRemainBytes = reader.ReadBytes(dataRemain);
                data.Clear();
                // 将以后不用的数据缓存起来
                data.AddRange(dataRemainBytes);
                return body;
            }
        }
    }

    /// <summary>
    /// Writes two hex digits plus a space per byte, then uppercases the result. Example: {0x0A,
    /// 0xFF} gives "0A FF " with a trailing space, three characters per byte as the capacity
    /// assumes.
    /// </summary>
    public static string ByteArrayToHexString(byte[] data)
    {
        StringBuilder sb = new StringBuilder(data.Length * 3);
        foreach (byte b in data)
        {
            // 16进制数
            sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
        }
        return sb.ToString().ToUpper();
    }

    public static void MaterColor(GameObject go)
    {
    }
    public static void MaterColorEntity(GameObject go)
    {
    }

    /// <summary>
    /// Builds a placeable object from config. It follows the Object row whose id equals str to its
    /// structure row by StructureId, then to the Model row by the structure's SubjectId. It creates
    /// an Architecture container holding that model as a child named "Build" and returns the model,
    /// or null when any lookup fails. te is the id stored on the model's ObjectControlManager, with
    /// 0 meaning "use the container's instance id". WeaponRig, WeaponLeft and BackObj name child
    /// transforms used for attachments.
    /// </summary>
    public static GameObject Generate(int te, int str, Vector3 initial, float RotX, float RotY, float RotZ, string WeaponRig, string WeaponLeft, string BackObj)
    {
        for (int i = 0; i < DataManager._Instance.Object.Count; i++)
        {
            if (DataManager._Instance.Object[i].id == str)
            {
                // Type picks the folder and tag: 1 Obj/Player/ and Player, 2 Obj/Npc/ and Role, 3
                // Obj/Resource/ and Source, 4 Obj/StaticObj/ with Farm for category 10 or else
                // BuildD, 5 Obj/StaticObj/ and Box.
                if (DataManager._Instance.Object[i].Type == 1)
                {
                    path = "Obj/Player/";
                    ObjTag = "Player";
                }
                if (DataManager._Instance.Object[i].Type == 2)
                {
                    path = "Obj/Npc/";
                    ObjTag = "Role";
                }
                if (DataManager._Instance.Object[i].Type == 3)
                {
                    path = "Obj/Resource/";
                    ObjTag = "Source";
                }
                if (DataManager._Instance.Object[i].Type == 4)
                {
                    path = "Obj/StaticObj/";
                    if (DataManager._Instance.Object[i].Category == 10)
                    {
                        ObjTag = "Farm";
                    }
                    else
                    {
                        ObjTag = "BuildD";
                    }
                }

                if (DataManager._Instance.Object[i].Type == 5)
                {
                    path = "Obj/StaticObj/";
                    ObjTag = "Box";

                }

                for (int t = 0; t < DataManager._Instance.structure.Count; t++)
                {
                    if (DataManager._Instance.Object[i].StructureId == DataManager._Instance.structure[t].Id)
                    {
                        for (int e = 0; e < DataManager._Instance.Model.Count; e++)
                        {
                            if (DataManager._Instance.structure[t].SubjectId == DataManager._Instance.Model[e].Id)
                            {
                                // Every type uses the same container prefab. It must have a child
                                // named BuildingSize, or Find returns null and the next line
                                // throws.
                                GameObject cu = Instantiate(Resources.Load("Obj/StaticObj/Architecture") as GameObject);
                                cu.name = "BuildD";
                                cu.transform.name = "BuildD";
                                cu.layer = 16;
                                // The container has no parent, so localPosition is a world
                                // position and the Euler angles are world rotation in degrees.
                                cu.transform.localPosition = initial;
                                cu.transform.rotation = Quaternion.Euler(RotX, RotY, RotZ);
                                GameObject cu2 = cu.transform.Find("BuildingSize").gameObject;
                                cu2.name = "BuildingSize";
                                cu2.transform.name = "BuildingSize";
                                cu2.transform.localPosition = new Vector3(0f, 0.025f, 0);
                                // The BuildingSize child is scaled to AreaX by AreaY with zero
                                // depth. Through that scale, its 1.98 by 1.98 trigger box spans
                                // 1.98·AreaX by 1.98·AreaY, and the texture repeats AreaX by AreaY
                                // times. Example: AreaX 3 and AreaY 2 give scale (3, 2, 0), a 5.94
                                // by 3.96 trigger and a 3 by 2 tiling. The renderer is then
                                // disabled, so the footprint stays invisible.
                                cu2.transform.localScale = new Vector3(DataManager._Instance.Object[i].AreaX, DataManager._Instance.Object[i].AreaY, 0);
                                cu2.AddComponent<BoxCollider>();
                                cu2.GetComponent<BoxCollider>().isTrigger = true;
                                cu2.GetComponent<BoxCollider>().size = new Vector3(1.98f, 1.98f, 0);
                                cu2.GetComponent<Renderer>().material.mainTextureScale = new Vector2(DataManager._Instance.Object[i].AreaX, DataManager._Instance.Object[i].AreaY);
                                cu2.GetComponent<MeshRenderer>().enabled = false;
                                // Loads the model prefab from path plus the Model row's name and
                                // places it under the container. A name not found in that folder
                                // makes Load return null and Instantiate throw.
                                GameObject cg = Instantiate(Resources.Load(path + DataManager._Instance.Model[e].Model), cu.transform) as GameObject;

                                cg.transform.localPosition = new Vector3(0f, 0.05f, 0);
                                cg.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                cg.name = "Build";
                                cg.transform.name = "Build";
                                cg.AddComponent<ObjectControlManager>();
                                // These tags repeat the type table above on both the model and the
                                // container. Unity throws when a tag is not defined in the
                                // project's tag list.
                                if (DataManager._Instance.Object[i].Type == 1)
                                {
                                    cg.tag = "Player";
                                    cg.transform.parent.tag = "Player";


                                }
                                if (DataManager._Instance.Object[i].Type == 2)
                                {
                                    cg.tag = "Role";
                                    cg.transform.parent.tag = "Role";

                                }
                                if (DataManager._Instance.Object[i].Type == 3)
                                {
                                    cg.tag = "Source";
                                    cg.transform.parent.tag = "Source";

                                }
                                if (DataManager._Instance.Object[i].Type == 4 && DataManager._Instance.Object[i].Category != 10)
                                {
                                    cg.tag = "BuildD";
                                    cg.transform.parent.tag = "BuildD";
                                }
                                if (DataManager._Instance.Object[i].Type == 4 && DataManager._Instance.Object[i].Category == 10)
                                {
                                    cg.tag = "Farm";
                                    cg.transform.parent.tag = "Farm";
                                }
                                if (DataManager._Instance.Object[i].Type == 5)
                                {
                                    cg.tag = "Box";
                                    cg.transform.parent.tag = "Box";
                                }
                                // Copies the Object and Model row fields onto the model's
                                // controller so later code can read them without another table
                                // lookup.
                                cg.GetComponent<ObjectControlManager>().type = DataManager._Instance.Object[i].Type;
                                cg.GetComponent<ObjectControlManager>().Scale = DataManager._Instance.Model[e].Scale;
                                cg.GetComponent<ObjectControlManager>().Category = DataManager._Instance.Object[i].Category;
                                cg.GetComponent<ObjectControlManager>().Response = DataManager._Instance.Object[i].Response;
                                cg.GetComponent<ObjectControlManager>().AreaX = DataManager._Instance.Object[i].AreaX;
                                cg.GetComponent<ObjectControlManager>().AreaY = DataManager._Instance.Object[i].AreaY;
                                cg.GetComponent<ObjectControlManager>().Grid = DataManager._Instance.Object[i].Grid;
                                cg.GetComponent<ObjectControlManager>().Grod = DataManager._Instance.Object[i].MakeGroup;
                                // With te 0, the object takes the container's instance id, which
                                // is unique within the session, and publishes it to
                                // UiManager.GetIntId. Any nonzero te is stored unchanged.
                                if (te == 0)
                                {
                                    cg.GetComponent<ObjectControlManager>().GetIntId = cu.GetInstanceID();
                                    UiManager._Instance.GetIntId = cg.GetComponent<ObjectControlManager>().GetIntId;
                                }
                                else
                                {
                                    cg.GetComponent<ObjectControlManager>().GetIntId = te;
                                }
                                // Multiplies the prefab's own scale by Model.Scale on each axis.
                                // Example: a prefab at (1, 1, 1) with Scale 0.5 ends up at (0.5,
                                // 0.5, 0.5).
                                cg.transform.localScale = new Vector3(cg.transform.localScale.x * DataManager._Instance.Model[e].Scale, cg.transform.localScale.y * DataManager._Instance.Model[e].Scale, cg.transform.localScale.z * DataManager._Instance.Model[e].Scale);
                                Temp = cg;
                                // The model prefab must carry a Rigidbody. FreezeAll locks every
                                // position and rotation axis, so physics never moves it.
                                cg.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                                cg.GetComponent<ObjectControlManager>().Building = cu2;
                                cg.GetComponent<ObjectControlManager>().House = cg;

                                // When Motion is set, the prefab must have an Animator. The
                                // controller is loaded from Animator/<Motion>.
                                if (DataManager._Instance.Model[e].Motion != null)
                                {
                                    cg.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>($"{"Animator"}/{DataManager._Instance.Model[e].Motion}");
                                }


                                // crash receives the current static tad, and tad is then reset to
                                // 0. A value set before Generate therefore applies only to the
                                // next object built. Conceal adds MeshConceal only for Type 4 with
                                // category 101 to 150.
                                crash(i, cu, cg, tad);
                                Conceal(cg, DataManager._Instance.Object[i].Type, DataManager._Instance.Object[i].Category);
                                tad = 0;
                                // Structure Type 2 adds a material model, Type 3 adds left and
                                // right weapons and an ornament, and other types add nothing.
                                // These loops have no break, so every Model row with the matching
                                // id spawns one copy.
                                if (DataManager._Instance.structure[t].Type == 2)
                                {
                                    if (DataManager._Instance.structure[t].MaterialId != 0)
                                    {
                                        for (int m = 0; m < DataManager._Instance.Model.Count; m++)
                                        {
                                            if (DataManager._Instance.structure[t].MaterialId == DataManager._Instance.Model[m].Id)
                                            {
                                                // The material model sits at Temp's origin with
                                                // Temp's rotation. Materia keeps the last copy
                                                // created if several rows matched.
                                                GameObject cm = Instantiate(Resources.Load(path + DataManager._Instance.Model[m].Model), Temp.transform) as GameObject;
                                                cm.transform.localPosition = Vector3.zero;
                                                cm.transform.rotation = Temp.transform.rotation;
                                                cm.transform.localScale = cm.transform.localScale * DataManager._Instance.Model[m].Scale;
                                                Temp.GetComponent<ObjectControlManager>().Materia = cm;
                                                if (DataManager._Instance.Model[m].Motion != null)
                                                {
                                                    cm.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>($"{"Animator"}/{DataManager._Instance.Model[m].Motion}");
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (DataManager._Instance.structure[t].Type == 3)
                                {
                                    if (DataManager._Instance.structure[t].LWeaponId != 0)
                                    {
                                        for (int p = 0; p < DataManager._Instance.Model.Count; p++)
                                        {
                                            if (DataManager._Instance.structure[t].LWeaponId == DataManager._Instance.Model[p].Id)
                                            {
                                                // Weapons are created without a parent and then
                                                // re-parented to the child named WeaponLeft.
                                                // Assigning transform.parent keeps the world pose,
                                                // so position is snapped to that child explicitly
                                                // and rotation is set to the container's world
                                                // angles. A missing child name makes Find return
                                                // null and throws.
                                                GameObject cF_1 = Instantiate(Resources.Load("Obj/Weapon/" + DataManager._Instance.Model[p].Model)) as GameObject;
                                                cF_1.transform.localPosition = Vector3.zero;
                                                cF_1.transform.parent = Temp.transform.Find(WeaponLeft);
                                                cF_1.transform.position = Temp.transform.Find(WeaponLeft).transform.position;
                                                cF_1.transform.rotation = Quaternion.Euler(RotX, RotY, RotZ);
                                                // Scale is applied after re-parenting, so it
                                                // multiplies the local scale Unity adjusted to keep
                                                // the world scale.
                                                cF_1.transform.localScale = new Vector3(cF_1.transform.localScale.x * DataManager._Instance.Model[p].Scale, cF_1.transform.localScale.y * DataManager._Instance.Model[p].Scale, cF_1.transform.localScale.z * DataManager._Instance.Model[p].Scale);
                                                if (DataManager._Instance.Model[p].Motion != null)
                                                {
                                                    cF_1.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>($"{"Animator"}/{DataManager._Instance.Model[p].Motion}");
                                                }
                                            }

                                        }
                                    }
                                    if (DataManager._Instance.structure[t].RWeaponId != 0)
                                    {
                                        for (int m = 0; m < DataManager._Instance.Model.Count; m++)
                                        {
                                            if (DataManager._Instance.structure[t].RWeaponId == DataManager._Instance.Model[m].Id)
                                            {
                                                // Same steps as the left weapon, attached at the
                                                // WeaponRig child.
                                                GameObject cF_2 = Instantiate(Resources.Load("Obj/Weapon/" + DataManager._Instance.Model[m].Model)) as GameObject;
                                                cF_2.transform.localPosition = Vector3.zero;
                                                cF_2.transform.parent = Temp.transform.Find(WeaponRig);
                                                cF_2.transform.position = Temp.transform.Find(WeaponRig).transform.position;
                                                cF_2.transform.rotation = Quaternion.Euler(RotX, RotY, RotZ);
                                                cF_2.transform.localScale = new Vector3(cF_2.transform.localScale.x * DataManager._Instance.Model[m].Scale, cF_2.transform.localScale.y * DataManager._Instance.Model[m].Scale, cF_2.transform.localScale.z * DataManager._Instance.Model[m].Scale);
                                                if (DataManager._Instance.Model[m].Motion != null)
                                                {
                                                    cF_2.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>($"{"Animator"}/{DataManager._Instance.Model[m].Motion}");
                                                }
                                            }

                                        }
                                    }
                                    if (DataManager._Instance.structure[t].OrnamentId != 0)
                                    {
                                        for (int o = 0; o < DataManager._Instance.Model.Count; o++)
                                        {
                                            if (DataManager._Instance.structure[t].OrnamentId == DataManager._Instance.Model[o].Id)
                                            {
                                                // The ornament loads from Obj/Back/ and attaches at
                                                // the BackObj child, with the same snapping,
                                                // rotation and scaling as the weapons.
                                                GameObject cF_3 = Instantiate(Resources.Load("Obj/Back/" + DataManager._Instance.Model[o].Model)) as GameObject;
                                                cF_3.transform.parent = Temp.transform.Find(BackObj);
                                                cF_3.transform.position = Temp.transform.Find(BackObj).transform.position;
                                                cF_3.transform.rotation = Quaternion.Euler(RotX, RotY, RotZ);
                                                cF_3.transform.localScale = new Vector3(cF_3.transform.localScale.x * DataManager._Instance.Model[o].Scale, cF_3.transform.localScale.y * DataManager._Instance.Model[o].Scale, cF_3.transform.localScale.z * DataManager._Instance.Model[o].Scale);
                                                if (DataManager._Instance.Model[o].Motion != null)
                                                {
                                                    cF_3.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>($"{"Animator"}/{DataManager._Instance.Model[o].Motion}");
                                                }
                                            }

                                        }
                                    }


                                }
                                // Returning inside the innermost loop means only the first
                                // matching Object, structure and Model rows are ever used.
                                return cg;
                            }
                        }
                    }
                }
            }
        }
        // Reached when no Object row has id str, or when its structure or subject Model row is
        // missing.
        return null;
    }

    /// <summary>
    /// Sets UiManager.GeneratePlayer to the new model and copies stats from the attribute row
    /// matching the object's AttributeId. i is an index into DataManager.Object, not an id. There
    /// is no break, so if several attribute rows share the id the last one wins. If none match,
    /// only GeneratePlayer and CrashNumber change.
    /// </summary>
    public static void crash(int i, GameObject end, GameObject temp, int tad)
    {
        UiManager._Instance.GeneratePlayer = temp;
        temp.GetComponent<ObjectControlManager>().CrashNumber = tad;
        for (int o = 0; o < DataManager._Instance.attribute.Count; o++)
        {
            if (DataManager._Instance.Object[i].AttributeId == DataManager._Instance.attribute[o].Id)
            {
                temp.GetComponent<ObjectControlManager>().Id = DataManager._Instance.attribute[o].Id;
                temp.GetComponent<ObjectControlManager>().Nation = DataManager._Instance.attribute[o].Nation;
                temp.GetComponent<ObjectControlManager>().Name = DataManager._Instance.attribute[o].Name;
                temp.GetComponent<ObjectControlManager>().HP = DataManager._Instance.attribute[o].HP; 
                temp.GetComponent<ObjectControlManager>().Attack = DataManager._Instance.attribute[o].Attack;
                temp.GetComponent<ObjectControlManager>().Defense = DataManager._Instance.attribute[o].Defense;
                temp.GetComponent<ObjectControlManager>().AttackSpeed = DataManager._Instance.attribute[o].AttackSpeed;
                temp.GetComponent<ObjectControlManager>().WalkSpeed = DataManager._Instance.attribute[o].WalkSpeed;
                temp.GetComponent<ObjectControlManager>().RunSpeed = DataManager._Instance.attribute[o].RunSpeed;
                temp.GetComponent<ObjectControlManager>().MaxAttRange = DataManager._Instance.attribute[o].MaxAttRange;
                temp.GetComponent<ObjectControlManager>().MinAttRange = DataManager._Instance.attribute[o].MinAttRange;
                temp.GetComponent<ObjectControlManager>().RebornTime = DataManager._Instance.attribute[o].RebornTime;
                temp.GetComponent<ObjectControlManager>().Suffer = DataManager._Instance.attribute[o].Suffer;
                temp.GetComponent<ObjectControlManager>().WorkRange = DataManager._Instance.attribute[o].WorkRange;
                // ActionId is the one field taken from the Object row rather than the attribute
                // row.
                temp.GetComponent<ObjectControlManager>().ActionId = DataManager._Instance.Object[i].ActionId;
                temp.GetComponent<ObjectControlManager>().AbilityId = DataManager._Instance.attribute[o].AbilityId;

                temp.GetComponent<ObjectControlManager>().RebornType = DataManager._Instance.attribute[o].RebornType;

            }
        }
    }

    /// <summary>
    /// Works in the current account's save, the AcctonData entry whose Id equals AcctonDataId, on
    /// PlayerArchitecture entries whose ID equals str and whose x, y, z equal OptForObject's
    /// BuilPos. type 1 removes the entry. Any other type writes the current world position and
    /// Euler angles of OptForObject's parent into it. OptForObject must be non-null and carry
    /// ObjectControlManager.
    /// </summary>
    public static void AccoutRot(int type, int str)
    {
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int e = 0; e < DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture.Count; e++)
                {
                    // Floats are compared exactly, so a match needs BuilPos to hold the same
                    // values stored in the entry.
                    if (DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].ID == str && DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].x == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x && DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].y == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y && DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].z == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z)
                    {
                        if (type == 1)
                        {
                            DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture.Remove(DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e]);
                        }
                        else
                        {
                            // Stores the pose of OptForObject's parent, not of OptForObject
                            // itself.
                            DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].x = UiManager._Instance.OptForObject.transform.parent.transform.position.x;
                            DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].y = UiManager._Instance.OptForObject.transform.parent.transform.position.y;
                            DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].z = UiManager._Instance.OptForObject.transform.parent.transform.position.z;
                            DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].Rotx = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.x;
                            DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].Roty = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.y;
                            DataManager._Instance.Curret.AcctonData[i].PlayerArchitecture[e].Rotz = UiManager._Instance.OptForObject.transform.parent.transform.eulerAngles.z;
                        }
                    }
                }
            }
        }


    }
    /// <summary>
    /// Uses the same current-account lookup, but matches AcctonCurretMap entries by GetIntID equal
    /// to str. Every matching entry gets go's parent world position and Euler angles.
    /// </summary>
    public static void AccoutRotEnd(int str, GameObject go)
    {
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int o = 0; o < DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap.Count; o++)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[o].GetIntID == str)
                    {
                        DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[o].PositionX = go.transform.parent.transform.position.x;
                        DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[o].PositionY = go.transform.parent.transform.position.y;
                        DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[o].PositionZ = go.transform.parent.transform.position.z;
                        DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[o].RotationX = go.transform.parent.transform.eulerAngles.x;
                        DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[o].RotationY = go.transform.parent.transform.eulerAngles.y;
                        DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[o].RotationZ = go.transform.parent.transform.eulerAngles.z;
                    }
                }
            }
        }
    }
    /// <summary>
    /// str is an index into AcctonData, not an account Id as in the other methods. An index out of
    /// range throws ArgumentOutOfRangeException. The map is added as given, with no duplicate
    /// check.
    /// </summary>
    public static void AccoutBuy(MapProp map, int str)
    {


        DataManager._Instance.Curret.AcctonData[str].AcctonCurretMap.Add(map);

    }



    /// <summary>
    /// Gets the rotation as the Inspector shows it by reflecting on Transform's non-public
    /// rotationOrder and GetLocalEulerAngles. If either member is not found, GetProperty or
    /// GetMethod returns null and the call throws.
    /// </summary>
    public static Vector3 GetInspectorRotationValueMethod(Transform transform)
    {
        Type type = transform.GetType();
        object rotationOrder = type.GetProperty("rotationOrder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(transform, null);
        String vec3 = type.GetMethod("GetLocalEulerAngles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(transform,
                   new object[] { rotationOrder }).ToString();
        // Parses the result from its "(x, y, z)" string: the two brackets are removed, the text is
        // split at commas, and each part is parsed with the invariant culture. Precision is
        // limited to the digits Vector3.ToString prints. Example: "(0.0, 90.0, 0.0)" becomes (0,
        // 90, 0).
        vec3 = vec3.Remove(0, 1);
        vec3 = vec3.Remove(vec3.Length - 1, 1);
        string[] vec3s = vec3.Split(',');
        return new Vector3(float.Parse(vec3s[0], CultureInfo.InvariantCulture), float.Parse(vec3s[1], CultureInfo.InvariantCulture), float.Parse(vec3s[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Copies Music, Sound and Light from the first archive entry of the current account into
    /// UiManager. It returns early when that archive is empty, and nothing changes when no account
    /// matches.
    /// </summary>
    public static void Allocation()
    {
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
            {
                if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive.Count == 0)
                { return; }
                UiManager._Instance.Music = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Music;
                UiManager._Instance.Sound = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Sound;
                UiManager._Instance.Light = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Light;

            }
        }

    }

    /// <summary>
    /// Loads the button clip by resource path on each call and plays it through PlayAudioClip. A
    /// missing clip is ignored without error.
    /// </summary>
    public static void PlayerSound()
    {
        PlayAudioClip(Resources.Load<AudioClip>("Audio/Gse_button_001"));
    }
    /// <summary>
    /// Reuses one AudioSource on UiManager's object and adds it on first use. Because the clip is
    /// replaced and Play restarts the source, a new call cuts off the previous sound. Volume comes
    /// from UiManager.Sound, which AudioSource clamps to 0 to 1.
    /// </summary>
    public static void PlayAudioClip(AudioClip clip)
    {
        if (clip == null) return;
        AudioSource audio = UiManager._Instance.gameObject.GetComponent<AudioSource>();
        if (audio == null) audio = UiManager._Instance.gameObject.AddComponent<AudioSource>();
        audio.clip = clip;

            audio.volume = UiManager._Instance.Sound;
        audio.Play();
    }

    public static void Conceal(GameObject temp, int type, int str)
    {
        // Example: category 120 gets MeshConceal on each direct child, while 100 or 151 gets none.
        // Grandchildren are not reached.
        if (type == 4 && str >= 101 && str <= 150)
        {
            for (int i = 0; i < temp.transform.childCount; i++)
            {
                temp.transform.GetChild(i).gameObject.AddComponent<MeshConceal>();
            }
        }
    }

    public static void PlayLight()
    {
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
            {
                return;
            }
        }
    }

    public static int PlayerAccoutCar(int Number)
    {
        // Linear search returning the IconId of the first car row with Id equal to Number. It
        // returns 0 when none matches, so callers cannot tell a missing row from one whose IconId
        // is 0.
        for (int i = 0; i < DataManager._Instance.car.Count; i++)
        {
            if (Number == DataManager._Instance.car[i].Id)
            {
                return DataManager._Instance.car[i].IconId;
            }

        }
        return 0;
    }

    public static int PlayerAccoutSuit(int Number)
    {
        // Same lookup and 0 fallback over the suit table.
        for (int i = 0; i < DataManager._Instance.suit.Count; i++)
        {
            if (Number == DataManager._Instance.suit[i].Id)
            {
                return DataManager._Instance.suit[i].IconId;
            }

        }
        return 0;
    }

    public static int PlayerAccoutPet(int Number)
    {
        // Same lookup and 0 fallback over the pet table.
        for (int i = 0; i < DataManager._Instance.pet.Count; i++)
        {
            if (Number == DataManager._Instance.pet[i].Id)
            {
                return DataManager._Instance.pet[i].IconId;
            }
        }
        return 0;
    }
    public static int PlayerAccoutBack(int Number)
    {
        // Same lookup and 0 fallback over the back table.
        for (int i = 0; i < DataManager._Instance.back.Count; i++)
        {
            if (Number == DataManager._Instance.back[i].Id)
            {
               
                return DataManager._Instance.back[i].IconId;
            }
        }
        return 0;
    }

    public static int PlayerAccoutWepon(int Number)
    {
        // Same lookup and 0 fallback over the weapon table.
        for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
        {
            if (Number == DataManager._Instance.weapon[i].Id)
            {
                return DataManager._Instance.weapon[i].IconId;
            }
        }
        return 0;
    }
    public static int PlayerAccoutTool(int Number)
    {
        // Same lookup and 0 fallback over the tool table.
        for (int i = 0; i < DataManager._Instance.tool.Count; i++)
        {
            if (Number == DataManager._Instance.tool[i].Id)
            {
                return DataManager._Instance.tool[i].IconId;
            }
        }
        return 0;
    }

    public static Sprite PlayerAccoutIcon(int Number)
    {
        // Finds the first icon row with Id equal to Number, loads every sprite at its Picture
        // path, and returns the sprite whose name equals the row's Name as text. The break ends
        // the search after that row even if no sprite matched, so an unknown id or a missing
        // sprite name both give null.
        for (int i = 0; i < DataManager._Instance.icon.Count; i++)
        {
            if (DataManager._Instance.icon[i].Id == Number)
            {
                Sprite[] sprites = Resources.LoadAll<Sprite>(DataManager._Instance.icon[i].Picture);

                for (int q = 0; q < sprites.Length; q++)
                {
                    if (sprites[q].name == DataManager._Instance.icon[i].Name.ToString())
                    {
                        return sprites[q];

                    }
                }
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Rolls a drop for the object with id str by following Object to attribute (AttributeId) to
    /// drop rows (DropId). The first matching drop row whose roll fails ends the call with null.
    /// After a passed roll, each product with that ProductId gets a second roll, and the first
    /// product that passes is returned. If nothing passes, the search continues and finally returns
    /// null.
    /// </summary>
    public static Product DropOut(int str)
    {
        for (int i = 0; i < DataManager._Instance.Object.Count; i++)
        {
            if (DataManager._Instance.Object[i].id == str)
            {
                for (int o = 0; o < DataManager._Instance.attribute.Count; o++)
                {
                    if (DataManager._Instance.Object[i].AttributeId == DataManager._Instance.attribute[o].Id)
                    {
                        for (int r = 0; r < DataManager._Instance.drop.Count; r++)
                        {
                            if (DataManager._Instance.attribute[o].DropId == DataManager._Instance.drop[r].Id)
                            {
                                // Drop Ratio is out of 10000: Random.Range(0, 10000) gives 0 to
                                // 9999, so Ratio 2500 passes 2500 of 10000 values, which is 25%.
                                if (UnityEngine.Random.Range(0, 10000) < DataManager._Instance.drop[r].Ratio)
                                {
                                    for (int tma = 0; tma < DataManager._Instance.product.Count; tma++)
                                    {
                                        if (DataManager._Instance.product[tma].Id == DataManager._Instance.drop[r].ProductId)
                                        {
                                            // This roll gives 1 to 9999, and a product passes when
                                            // Ratio is at least the roll. Example: Ratio 5000
                                            // passes 5000 of 9999 values, while Ratio 0 never
                                            // passes.
                                            int Roratio = UnityEngine.Random.Range(1, 10000);
                                            if (DataManager._Instance.product[tma].Ratio >= Roratio)
                                            {
                                                return DataManager._Instance.product[tma];
                                            }

                                        }
                                    }

                                }
                                else
                                {

                                    return null;
                                }
                            }
                        }

                    }
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Base directory for LoadFile and Save. Path.Combine returns infoPath alone when it is rooted
    /// and throws ArgumentNullException while this is null.
    /// </summary>
    public static string AccountStr;
    /// <summary>
    /// Single-use value that Generate hands to crash as CrashNumber and then resets to 0.
    /// </summary>
    public static int tad;

    /// <summary>
    /// 读取多语言文本
    /// </summary>
    public static string StrHin(int str)
    {
        // Returns the display text of the first language row with Id equal to str. An unknown id
        // falls back to the number as text, so 1005 shows "1005" rather than an empty label.
        for (int i = 0; i < DataManager._Instance.language.Count; i++)
        {
            if (DataManager._Instance.language[i].Id == str)
            {
                return DataManager._Instance.language[i].StrShow;
            }
        }
        return str.ToString();
    }

    public static int PropName(int Number)
    {
        // Returns NameTX of the first prop row with Id equal to Number, or 0 when none matches.
        for (int i = 0; i < DataManager._Instance.prop.Count; i++)
        {
            if (Number == DataManager._Instance.prop[i].Id)
            {
                return DataManager._Instance.prop[i].NameTX;
            }
        }
        return 0;
    }

    public static int PropIcon(int Number)
    {
        // Returns IconId of the first prop row with Id equal to Number, or 0 when none matches.
        for (int i = 0; i < DataManager._Instance.prop.Count; i++)
        {
            if (Number == DataManager._Instance.prop[i].Id)
            {
                return DataManager._Instance.prop[i].IconId;
            }
        }
        return 0;
    }

    public static int AbiTypeName(int Number)
    {
        // Returns NameTX of the first abitype row with Id equal to Number, or 0 when none matches.
        for (int i = 0; i < DataManager._Instance.abitype.Count; i++)
        {
            if (Number == DataManager._Instance.abitype[i].Id)
            {
                return DataManager._Instance.abitype[i].NameTX;
            }
        }
        return 0;
    }

    public static int PlayerName(int Number)
    {
        // Returns NameTX of the first worldnpc row with Id equal to Number, or 0 when none
        // matches.
        for (int i = 0; i < DataManager._Instance.worldnpc.Count; i++)
        {
            if (Number == DataManager._Instance.worldnpc[i].Id)
            {
                return DataManager._Instance.worldnpc[i].NameTX;
            }
        }
        return 0;
    }

    public static int FriendName(int Number)
    {
        // Returns NpcName of the first friend row with Id equal to Number, or 0 when none matches.
        for (int i = 0; i < DataManager._Instance.friend.Count; i++)
        {
            if (Number == DataManager._Instance.friend[i].Id)
            {
                return DataManager._Instance.friend[i].NpcName;
            }
        }
        return 0;
    }

    /// <summary>
    /// 取消未确认的新建筑
    /// </summary>
    public static void BuilBtnBack()
    {
        // Resets the build panel buttons and sets istrue to false on the main camera's
        // ScaleAndMove, so a main camera with that component must exist. Each later step checks
        // for null first, so a second call does no harm.
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.BtnFalse();
        Camera.main.GetComponent<ScaleAndMove>().istrue = false;
        if (UiManager._Instance.OptForObject != null)
        {
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isTarget = false;
            MaterColorEntity(UiManager._Instance.OptForObject);
            UiManager._Instance.OptForObject = null;
        }
        if (UiManager._Instance.AtPresentObj != null)
        {
            // Destroying the parent removes the whole hierarchy, AtPresentObj included. The
            // reference is cleared at once because Destroy only takes effect at the end of the
            // frame.
            Destroy(UiManager._Instance.AtPresentObj.transform.parent.gameObject);
            UiManager._Instance.AtPresentObj = null;
        }
    }
}
