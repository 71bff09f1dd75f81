/*
 * Tracks whether the application runs as Trial, Purchased or Subscription, tied to the device
 * owner name. UpdateActivationKey hashes the owner name into a 4-byte activation key. SetSerialKey
 * checks a typed serial or a subscription code against that key using the external TripleDES pair.
 * StoreState and LoadState keep the trial start date and the serial in the current user's registry
 * as hex TripleDES ciphertext under the internal pair. LoadState must run before the day counts
 * mean anything. A SystemState watcher recomputes the key and rechecks the serial when the owner
 * name changes, until Dispose detaches it.
 */
using System;
using Microsoft.Win32;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Microsoft.WindowsMobile.Status;
using LicenseManager.Interfaces;

namespace LicenseManager
{
    internal class LicenseManager: ILicenseManager
    {
        public enum PurchasedSmsResponseType {Subscription, Purchase};

        /// <summary>
        /// Decrypts a subscription code with the TripleDES algorithm it is given. The stored
        /// activation key only sets how many hex characters of the decrypted key part are kept.
        /// </summary>
        public class PurchasedSmsReader
        {
            private SymmetricAlgorithm key;
            private String ActicvatonKey;
            public PurchasedSmsReader(String acticvatonKey, SymmetricAlgorithm key)
            {
                this.key = key;
                ActicvatonKey = acticvatonKey;
            }
            public PurchasedSmsInfo ReadPurchasedSms(String text)
            {
                String tipe = text.Substring(1, 1);
                // Drops the leading '3' marker that IsSubscribeInfo tests. The remaining text
                // needs at least 32 characters for the two 16-character slices below.
                String smsCmdSuf = text.Substring(1);

                return ReadOwnerIdPuchasedSms(smsCmdSuf);
            }

            private PurchasedSmsInfo ReadOwnerIdPuchasedSms(String text)
            {
                try
                {

                    char[] chfInvertedrray = text.ToCharArray();

                    // Reverses the string by swapping characters from both ends toward the middle.
                    // After reversal, characters 0-15 hold the date cipher and characters 16-31
                    // hold the key cipher.
                    for (int i = 0; i < chfInvertedrray.Length / 2; i++)
                    {
                        char temp = chfInvertedrray[i];
                        chfInvertedrray[i] = chfInvertedrray[chfInvertedrray.Length - 1 - i];
                        chfInvertedrray[chfInvertedrray.Length - 1 - i] = temp;
                    }

                    // Each 16-hex-character slice is 8 bytes, which is one TripleDES block.
                    String datePart = new String(chfInvertedrray, 0, 16);
                    String ktcPart = new String(chfInvertedrray, 16, 16);

                    byte[] dateBytes = StrHexBytesToBytes(datePart);
                    byte[] ktcBytes = StrHexBytesToBytes(ktcPart);

                    byte[] decryptedDate = Decrypt(dateBytes, key);
                    byte[] decryptedKtc = Decrypt(ktcBytes, key);

                    // The decrypted date text must begin with eight digits, split 4+2+2 into year,
                    // month and day. The zero padding after them is ignored.
                    String strDate = System.Text.Encoding.UTF8.GetString(decryptedDate, 0, decryptedDate.Length);
                    String sYear = strDate.Substring(0, 4);
                    String sMonth = strDate.Substring(4, 2);
                    String sDay = strDate.Substring(6, 2);

                    int year = int.Parse(sYear);
                    int month = int.Parse(sMonth);
                    int day = int.Parse(sDay);

                    // The key part is turned back into uppercase hex and cut to the activation
                    // key's length (8 characters for 4 bytes), so it can be compared with
                    // ActivationKey.
                    String ktcStr = ByteConverter.BytesToStrHexBytes(decryptedKtc);
                    ktcStr = ktcStr.Substring(0, ActicvatonKey.Length);

                    // Every code read here is reported as Subscription.
                    return new PurchasedSmsInfo() { RespType = PurchasedSmsResponseType.Subscription, ActivationKey = ktcStr, ToEndSubscribeDateTime = new DateTime(year, month, day) };

                }
                catch (System.Exception ex)
                {
                    // Any slicing, parsing, decryption or date error is rewrapped as
                    // LicenseException, which SetPurchasedSms turns into false.
                    throw new LicenseException("cant read sms serial", ex);
                }
            }

            private DateTime StrToResponseDate(String dateStr)
            {
                String[] parts = dateStr.Split('-');
                int d = int.Parse(parts[2]);
                int m = int.Parse(parts[1]);
                int y = int.Parse(parts[0]);
                DateTime dt = new DateTime(d, m, y);

                return dt;
            }

            private System.Collections.Generic.Dictionary<String, String> GenValues(String text)
            {
                System.Collections.Generic.Dictionary<String, String> valDict = new System.Collections.Generic.Dictionary<String, String>();
                String[] parts = text.Split('\n');
                int indx;
                String key;
                String val;
                foreach (String ts in parts)
                {
                    indx = ts.IndexOf('=');
                    key = ts.Substring(0, indx);
                    val = ts.Substring(indx + 1, ts.Length - indx - 1);
                    valDict[key] = val;
                }

                return valDict;
            }
        }
        /// <summary>
        /// Result of reading a subscription code: the activation key it was issued for, its type
        /// and the subscription end date.
        /// </summary>
        public struct PurchasedSmsInfo
        {
            public String ActivationKey;
            public PurchasedSmsResponseType RespType;
            public DateTime ToEndSubscribeDateTime;
        }

        public DateTime SubscriptionEndDateTime
        {
            get { return _subscriptionEndDateTime; }
        }

        /// <summary>
        /// Current license mode, written by the load, serial and subscription paths.
        /// </summary>
        protected LicenseManagerState _state;

        protected String _activationKey;
        /// <summary>
        /// The 4 bytes behind _activationKey; both serial checks compare against these.
        /// </summary>
        protected byte[] _activationKeyBytes;
        /// <summary>
        /// The internal pair encrypts the stored state, and the external pair handles serials and
        /// subscription codes. In each pair, FirstPart is the TripleDES key and SecondPart the IV.
        /// </summary>
        protected KeyInfo InternalKeyInfo;
        protected KeyInfo ExternalKeyInfo;

        /// <summary>
        /// Trial start date. Remaining trial days are counted from it, and StoreState persists it.
        /// </summary>
        protected DateTime startedUsedDateTime;
        /// <summary>
        /// Last accepted serial or subscription code, persisted by StoreState.
        /// </summary>
        protected String Serial;
        protected bool _isSerialVerifed;
        protected bool _hardLocked;
        /// <summary>
        /// MinValue means no subscription. registerSubscription only moves it to a later date.
        /// </summary>
        protected DateTime _subscriptionEndDateTime = DateTime.MinValue;
        protected String frendlyDeviceID;

        /// <summary>
        /// The constructor replaces these defaults; serialKey names the registry value that holds
        /// the state.
        /// </summary>
        protected int TrialDayz = 15;
        protected String RKey = @"Software\Microsoft\tpckl\b";
        protected String serialKey = "serial";

        protected String AppName = "MivaTro";
        protected String SubscribtionLicStateName = "subscription";
        /// <summary>
        /// Watches the device owner name. Its Changed event drives onChangedOwnerName until
        /// Dispose.
        /// </summary>
        protected SystemState systemState;

        public LicenseManager(String applicationName, KeyInfo internalKeyInfo, KeyInfo externalKeyInfo, String registryDestKey, int trailDayCount)
        {
            AppName = applicationName;
            InternalKeyInfo = internalKeyInfo;

            ExternalKeyInfo = externalKeyInfo;
            TrialDayz = trailDayCount;

            RKey = registryDestKey;
            systemState = new SystemState(SystemProperty.OwnerName);
            systemState.Changed += new ChangeEventHandler(onChangedOwnerName);
        }
        public void StoreState()
        {
            #region store
            TripleDES tripleDES3 = new TripleDESCryptoServiceProvider();
            // Zero padding means decrypted text can end in NUL characters, which the readers strip
            // with Replace("\0", "").
            tripleDES3.Padding = PaddingMode.Zeros;
            ICryptoTransform encryptor = tripleDES3.CreateEncryptor(InternalKeyInfo.FirstPart, InternalKeyInfo.SecondPart);

            String text = String.Empty;

            // Version-3 layout, one item per line: "$", "3", year, month, day, serial. LoadState
            // recognises it by the "$" on the first line, and LoadPurchaseKey reads it from index
            // 2.
            String species = "$";
            String version = "3";
            String title = species + "\n" + version;

            // Parts are written without zero padding, so month and day may be one digit; int.Parse
            // reads them back either way.
            String syear = startedUsedDateTime.Year.ToString();
            String smonth = startedUsedDateTime.Month.ToString();
            String sday = startedUsedDateTime.Day.ToString();
            String date = syear + "\n" + smonth + "\n" + sday;
            text = title + "\n" + date + "\n" + Serial;

            MemoryStream msDest = new MemoryStream();
            CryptoStream csEncrypt = new CryptoStream(msDest, encryptor, CryptoStreamMode.Write);
            Encoding coding = System.Text.Encoding.Default;
            byte[] bytes = coding.GetBytes(text);

            csEncrypt.Write(bytes, 0, bytes.Length);
            csEncrypt.Flush();

            // Close writes the final padded block into msDest, so ToArray must come after it.
            csEncrypt.Close();

            // CreateSubKey opens the key or creates it, so the first store also makes the subkey.
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(RKey);

            rk.SetValue(serialKey, BytesToStrHexBytes(msDest.ToArray()), RegistryValueKind.String);
            rk.Close();

            msDest.Close();


            #endregion
        }

        /// <summary>
        /// Truncates the hash of the string's UTF-8 bytes to size bytes. size must not exceed the
        /// hash length.
        /// </summary>
        protected byte[] StringToKeyVal(String str, System.Security.Cryptography.HashAlgorithm hasAlg, int size)
        {
            byte[] _t = System.Text.Encoding.UTF8.GetBytes(str);
            byte[] _n = hasAlg.ComputeHash(_t);


            byte[] res = new byte[size];

            for (int i = 0; i < res.Length; i++)
                res[i] = _n[i];

            return res;
        }

        protected byte[] StringToBytes(String str, int size)
        {
            return ByteConverter.StringToBytes(str, size);
        }

        public void LoadState()
        {
            TripleDES tripleDES3 = new TripleDESCryptoServiceProvider();
            tripleDES3.Padding = PaddingMode.Zeros;
            int keySize = tripleDES3.KeySize / 8,
            blockSize = tripleDES3.BlockSize / 8;
            tripleDES3.Key = InternalKeyInfo.FirstPart;
            tripleDES3.IV = InternalKeyInfo.SecondPart;

            // The activation key is derived before anything stored is read, so the serial checks
            // below use the current owner name.
            String deviceID = getOwnerName();
            Encoding cod = System.Text.UTF8Encoding.UTF8;
            UpdateActivationKey(deviceID);
            // On first run there is no stored value, so the trial starts now and is written out at
            // once.
            if (!KeyFileExist())
            {
                LoadDefValues();
                StoreState();
                return;
            }

            // Reset before parsing, so a failed read leaves no stale start date.
            _state = LicenseManagerState.Trial;
            startedUsedDateTime = DateTime.MinValue;

            FileStream csEncrypt = null;
            Stream streamCrypto = null;

            try
            {
                tripleDES3.Padding = PaddingMode.Zeros;

                // If the subkey vanished after KeyFileExist, rk is null and the exception falls to
                // the outer catch.
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(RKey);
                String key = (String)rk.GetValue(serialKey);
                byte[] cypher = StrHexBytesToBytes(key);
                rk.Close();

                byte[] originalTitle = Decrypt(cypher, tripleDES3);
                String text = cod.GetString(originalTitle, 0, originalTitle.Length);

                String[] cte = text.Split(new char[] { '\n' });

                try
                {
                    // With no "$", the older layout applies: a date string for Convert.ToDateTime
                    // on the first line and the serial on the second.
                    if (cte[0].IndexOf("$") == -1)
                    {
                        String datetodate = cte[0];
                        startedUsedDateTime = Convert.ToDateTime(datetodate);
                        if (cte.Length > 1)
                        {
                            cte[1] = cte[1].Replace("\0", "");
                            SetSerialKey(cte[1]);
                        }
                    }
                    else
                    {
                        // cte[1] is the version, parsed only to confirm it is a number before
                        // LoadPurchaseKey starts at index 2.
                        int indx = 1;
                        int.Parse(cte[indx++]); //version

                        LoadPurchaseKey(cte);
                    }
                }
                catch (System.Exception)
                {
                    // If the date itself failed, startedUsedDateTime is still MinValue, so
                    // TrialDaysCount is deeply negative and _hardLocked becomes true.
                    _isSerialVerifed = false;

                    _hardLocked = TrialDaysCount() < 1;
                }
            }
            catch (System.Exception)
            {
                // An unreadable registry value or ciphertext leaves no start date and sets a hard
                // lock.
                startedUsedDateTime = DateTime.MinValue;
                _hardLocked = true;
            }
            finally
            {
                try
                {
                    if (csEncrypt != null)
                        csEncrypt.Close();
                    if (streamCrypto != null)
                        streamCrypto.Close();
                }
                catch (System.Exception)
                {
                }
            }
        }

        private void UpdateActivationKey(String strDeviceId)
        {
            // A null owner name throws here. Trimming and then lowercasing below makes the key
            // ignore case and surrounding spaces.
            frendlyDeviceID = strDeviceId.Trim();

            Encoding cod = System.Text.UTF8Encoding.UTF8;
            System.Security.Cryptography.HashAlgorithm hasAlg = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            byte[] _t = cod.GetBytes(frendlyDeviceID.ToLower());
            byte[] _n = hasAlg.ComputeHash(_t);

            byte[] sb = _n;
            // Takes 4 bytes spread evenly across the hash. SHA-1 gives 20 bytes, so fakt is 5 and
            // bytes 0, 5, 10 and 15 are kept, forming an 8-character uppercase hex key.
            int len = 4;
            int fakt = sb.Length / len;

            _activationKeyBytes = new byte[len];
            _activationKey = String.Empty;
            for (int i = 0; i < _activationKeyBytes.Length; i++)
            {
                _activationKeyBytes[i] = sb[i * fakt];
                _activationKey += _activationKeyBytes[i].ToString("X2");
            }

        }

        private int LoadPurchaseKey(String[] ctc)
        {
            int startInfo = 2;
            return LoadPurchaseKey(ctc, startInfo);
        }
        /// <summary>
        /// Reads year, month, day and serial from consecutive lines starting at indx, and returns
        /// the index just past the serial.
        /// </summary>
        private int LoadPurchaseKey(String[] ctc, int indx)
        {
            int syear = int.Parse(ctc[indx++]);
            int smonth = int.Parse(ctc[indx++]);
            int sday = int.Parse(ctc[indx++]);

            String serial = ctc[indx++].Replace("\0", "");


            _state = LicenseManagerState.Trial;
            startedUsedDateTime = new DateTime(syear, smonth, sday);
            // A start date later than today throws LicenseException, which LoadState catches.
            if (startedUsedDateTime > DateTime.Today)
            {
                throw new LicenseException("startedUsedDateTime cant be less today");
            }
            // SetSerialKey stores the state again when it clears or accepts the serial.
            SetSerialKey(serial);

            return indx;
        }

        private String getOwnerName()
        {
            return SystemState.OwnerName;
        }

        private bool KeyFileExist()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(RKey);
            // True only when both the subkey and its serial value exist.
            bool result = (rk != null && (rk.GetValue(serialKey, null) != null));
            if (rk != null)
                rk.Close();

            return result;
        }

        protected void LoadDefValues()
        {
            _state = LicenseManagerState.Trial;
            // Uses the current time, so a fresh trial counts from this moment.
            startedUsedDateTime = DateTime.Now;
            _isSerialVerifed = false;
        }
        protected String GenActivationKey()
        {
            return _activationKey;
        }
        #region ILicenseManager Members

        public String FrendlyActivationKey
        {
            get
            {
                return frendlyDeviceID;
            }
        }
        public String ActivationKey
        {
            get
            {
                return _activationKey;
            }

        }

        public bool SetSerialKey(String value)
        {
            // A null value throws inside ClearSerial, before the empty check runs.
            String clearedValue = ClearSerial(value);
            // An empty serial resets to Trial and is persisted, which clears a stored serial.
            if (String.IsNullOrEmpty(value))
            {
                _isSerialVerifed = false;
                _state = LicenseManagerState.Trial;
                Serial = String.Empty;
                StoreState();
                OnChangedRegistrationInf();
                return false;
            }

            // The raw value decides the route: 33 or more characters starting with '3' is a
            // subscription code.
            if (IsSubscribeInfo(value))
            {
                return SetPurchasedSms(value);
            }

            // Validation uses the cleaned text, but Serial keeps the value as typed, dashes
            // included.
            if (IsValidSerialKey(clearedValue))
            {
                Serial = value;
                _isSerialVerifed = true;
                _state = LicenseManagerState.Purchased;
                StoreState();
                OnChangedRegistrationInf();
                return true;
            }

            // A rejected serial changes the state in memory only; nothing is stored and no event
            // fires.
            _isSerialVerifed = false;
            _state = LicenseManagerState.Trial;
            return false;
        }

        private static String ClearSerial(String value)
        {
            String clearedValue = value.Replace("-", "").Trim();
            clearedValue = clearedValue.Replace(" ", "");
            clearedValue = clearedValue.Replace("\0", "");
            return clearedValue;
        }

        private bool IsSubscribeInfo(String value)
        {
            return (value.Length >= 33 && value[0] == '3');
        }

        public String GetSerialKey()
        {
            return Serial;
        }

        private bool IsValidSerialKey(String value)
        {
            bool vrz = false;
            try
            {
                TripleDES externalDES = new TripleDESCryptoServiceProvider();
                externalDES.Key = ExternalKeyInfo.FirstPart;
                externalDES.IV = ExternalKeyInfo.SecondPart;
                externalDES.Padding = PaddingMode.Zeros;

                // A cleaned length of 16 means a hex serial, one 8-byte block. Anything else is
                // read as a decimal short serial. Bad hex or an unparsable number ends in the
                // catch and gives false.
                if (value.Length == 16)
                {
                    vrz = checkLongSerial(value, externalDES);
                }
                else
                {
                    vrz = checkShortSerial(value, externalDES);
                }

            }
            catch (Exception)
            {
                vrz = false;
            }
            return vrz;

        }

        private bool checkLongSerial(String value, TripleDES externalDES)
        {
            byte[] cypher = StrHexBytesToBytes(value);
            byte[] originalSerial = Decrypt(cypher, externalDES);

            // A match means the first 4 decrypted bytes equal the activation key bytes; the rest
            // of the block is not compared.
            int sizeKeyVal = originalSerial.Length / _activationKeyBytes.Length;
            bool vrz = true;
            for (int i = 0; i < _activationKeyBytes.Length; i++)
            {
                if (_activationKeyBytes[i] != originalSerial[i])
                {
                    vrz = false;
                    break;
                }
            }

            return vrz;
        }

        private bool checkShortSerial(String number, SymmetricAlgorithm alg)
        {
            // The 4 activation bytes are zero-padded into a single 8-byte cipher block. Only the
            // number's low 24 bits are compared.
            byte[] cipher = Encrypt(_activationKeyBytes, alg);

            uint shortSerial = uint.Parse(number);
            byte[] snData = new byte[3];
            snData[2] = (byte)shortSerial;
            snData[1] = (byte)(shortSerial >> 8);
            snData[0] = (byte)(shortSerial >> 16);

            // For an 8-byte cipher this compares index 4 with the high byte, index 2 with the
            // middle byte and index 7 with the low byte. Example: 1193046 is 0x123456, so
            // cipher[4] must be 0x12, cipher[2] 0x34 and cipher[7] 0x56.
            bool vrz = (snData[0] == cipher[cipher.Length / 2]
                && snData[1] == cipher[cipher.Length / 4]
                && snData[2] == cipher[cipher.Length - 1]);
            return vrz;

        }

        private String BytesToStrHexBytes(byte[] hb)
        {
            return ByteConverter.BytesToStrHexBytes(hb);
        }

        private static byte[] StrHexBytesToBytes(String value)
        {
            return ByteConverter.StrHexBytesToBytes(value);
        }

        private static byte[] StrHexBytesToBytes(String value, int maxLen)
        {
            return ByteConverter.StrHexBytesToBytes(value, maxLen);
        }


        public static byte[] Encrypt(byte[] source, SymmetricAlgorithm key)
        {
            MemoryStream memstream = new MemoryStream();
           
            CryptoStream cryptostream = new CryptoStream(memstream, key.CreateEncryptor(), CryptoStreamMode.Write);
            cryptostream.Write(source, 0, source.Length);
            // Closing the CryptoStream writes the final padded block, so the array is read only
            // after Close.
            cryptostream.Close();

            byte[] res = memstream.ToArray();
            memstream.Close();
            return res;

            
        }

        public static byte[] Decrypt(Byte[] Cypher, SymmetricAlgorithm key)
        {
            MemoryStream memstream = new MemoryStream(Cypher);
            CryptoStream cryptostream = new CryptoStream(memstream, key.CreateDecryptor(), CryptoStreamMode.Read);
            MemoryStream original = new MemoryStream();
            int read = 0;

            // Reads one byte at a time to end of stream. With zero padding, the result keeps any
            // trailing zero bytes up to the block boundary.
            while ((read = cryptostream.ReadByte()) != -1)
                original.WriteByte((byte)read);

            cryptostream.Close();
            memstream.Close();
            return original.ToArray();

            
        }


        #endregion

        #region ILicenseManager Members

        public void onChangedOwnerName(object sender, ChangeEventArgs e)
        {
            String newValue = e.NewValue as String;
            // The stored serial is rechecked against the recomputed key. A serial issued for the
            // old owner name now fails, and the state drops to Trial in memory. The event receives
            // the owner name, not the hex key.
            UpdateActivationKey(newValue);
            SetSerialKey(GetSerialKey());

            if (ChangedAcrivationKey != null)
                ChangedAcrivationKey(newValue);
        }
        #endregion

        #region ILicenseManager Members

        public bool IsTrialVersion()
        {
            // True only while no serial is verified and days remain.
            return !_isSerialVerifed && TrialDaysCount() > 0;
        }

        public bool HasTrialPeriod()
        {
            return TrialDayz > 0;
        }

        public bool IsTrialOnly()
        {
            return false;
        }
        #endregion


        public LicenseManagerState State
        {
            get
            {
                return _state;
            }
        }

        public bool IsSubscriptionState()
        {
            return State == LicenseManagerState.Subscription;
        }

        public int TrialDaysCount()
        {
            // In subscription state this returns whole days until the subscription ends, instead
            // of trial days.
            if (IsSubscriptionState())
            {
                TimeSpan ts = SubscriptionEndDateTime - DateTime.Today;
                return (int)ts.TotalDays;
            }


            int usingDays = 0;
            DateTime todayDt = DateTime.Now;
            TimeSpan dt = todayDt - startedUsedDateTime;
            // Subtracts whole days since the start from the trial length; for example, a 15-day
            // trial started 3.5 days ago gives 15 - 3 = 12. A start of MinValue gives a large
            // negative number.
            usingDays = TrialDayz - (int)dt.TotalDays;
            return usingDays;
        }

        public bool IsUnLocket()
        {
            return true;
        }

        public bool IsLocked()
        {
            return false;
        }


        public bool SetPurchasedSms(String text)
        {

            bool vrz = false;
            // Reset first, so registerSubscription accepts any end date this code carries.
            _subscriptionEndDateTime = DateTime.MinValue;
            try
            {
                TripleDES externalAlg = new TripleDESCryptoServiceProvider();
                externalAlg.Key = ExternalKeyInfo.FirstPart;
                externalAlg.IV = ExternalKeyInfo.SecondPart;
                externalAlg.Padding = PaddingMode.Zeros;
                // Cleaned like a serial, so dashes and spaces in the code are ignored.
                text = ClearSerial(text);
                PurchasedSmsReader reader = new PurchasedSmsReader(ActivationKey, externalAlg);
                PurchasedSmsInfo psi = reader.ReadPurchasedSms(text);
                switch (psi.RespType)
                {
                    case PurchasedSmsResponseType.Subscription:
                        {
                            // The code must have been issued for this device's activation key,
                            // compared case-insensitively.
                            if (!checkActivationKey(ref psi))
                                throw new LicenseException("Not Valid Sms Serial " + text);

                            registerSubscription(text, psi.ToEndSubscribeDateTime);
                            break;
                        }
                    default:
                        {
                            throw new Exception("Not Implemented Sms type " + psi.RespType);
                        }
                }
                vrz = true;
            }
            catch (LicenseException)
            {
            }

            return vrz;
        }

        private bool checkActivationKey(ref PurchasedSmsInfo purchasedSmsInfo)
        {
            return ActivationKey.ToLower() == purchasedSmsInfo.ActivationKey.ToLower();
        }

        protected void registerSubscription(String serialVal, DateTime endTime)
        {
            // The state becomes Subscription and is stored even when endTime is not later. Only a
            // later end date replaces the serial and the end date.
            _state = LicenseManagerState.Subscription;
            if (_subscriptionEndDateTime < endTime)
            {
                _subscriptionEndDateTime = endTime;
                Serial = serialVal;
                _isSerialVerifed = true;
            }
            StoreState();
            OnChangedRegistrationInf();
        }

        public int UsingDaysCount()
        {
            // Trial length minus remaining days, which gives the days used; for example, 15 - 12 =
            // 3.
            return TrialDayz - TrialDaysCount();
        }

        #region ILicenseManager Members

        public event ChangedActivationKeyHandler ChangedAcrivationKey;
        public void Dispose()
        {
            // Removing a new delegate instance works because delegate removal matches target and
            // method. After this, systemState is null, so a second Dispose throws.
            systemState.Changed -= new ChangeEventHandler(onChangedOwnerName);
            systemState.Dispose();
            systemState = null;
        }

        #endregion

        #region ILicenseManager Members

        /// <summary>
        /// Backing delegate for ChangedRegistrationInf, raised after a serial or subscription is
        /// stored or cleared.
        /// </summary>
        private EventHandler ChangedRegistrationInfHandler;
        protected void OnChangedRegistrationInf()
        {
            if (ChangedRegistrationInfHandler != null)
                ChangedRegistrationInfHandler(this, new EventArgs());
        }
        public event EventHandler ChangedRegistrationInf
        {
            add
            {
                ChangedRegistrationInfHandler += value;
            }

            remove
            {
                ChangedRegistrationInfHandler -= value;
            }
        }
        #endregion

    }
}
