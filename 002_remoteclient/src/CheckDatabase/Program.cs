/*
 * Command-line tool that first verifies its own signature and its modules' signatures, then reads
 * option/value pairs and checks the database of one or both products in a named work group. Main
 * validates the arguments and calls checkDatabase once per selected product, CS before SBE.
 * checkDatabase opens the remote XDLO component, resolves the work group and asks it to check the
 * product. Only when that check throws does it load the real database accounts, list and run
 * pending scripts, and relay data-link messages to the console through Database_Message. For the
 * CS product it then imports language-specific product data.
 */
using MibeVio.Database;
using MibeVio.Types;
using Security.WinTrust;
using System;
using System.Runtime.InteropServices;

namespace CheckDatabase
{
	class Program
	{
        // ********************************************************************************** 
        static void Main (string[] args)
        {
            // Check the assembly signature
            string Erreur = "";
            // Runs before any argument parsing, so a failed verification stops the tool with only
            // the verification message and no usage text.
            if (!WinTrust.VerifyEmbeddedSignatureForEXE(ref Erreur))
            {
                Console.Write(Erreur);
                return;
            }

            string errorMessage = "Usage : CheckDatabase.exe [-p FCS] [-p SBE] [-t en|fr|es|..] [-w WORKGROUP]";
            bool productCS = false;
            bool productSBE = false;
            string language = "en";
            string workGroup = "WORKGROUP";

            // With no arguments no product would be selected, so the usage line is printed and
            // nothing is checked.
            if (args == null || (args.Length == 0))
            {
                Console.WriteLine(errorMessage);
                return;
            }

            int i = 0;
            // Arguments are consumed two at a time, option then value; for example "-p FCS -w
            // SALES" sets productCS on the first pass and workGroup = "SALES" on the second.
            while (i < args.Length)
            {
                string currentToken = args[i++];

                // After i++, i indexes the value, so i + 1 > Length means i >= Length: an option
                // given as the last argument with no value prints usage.
                if (i + 1 > args.Length) // missing token value
                {
                    Console.WriteLine(errorMessage);
                    return;
                }

                string currentTokenValue = args[i++];

                // Options match case-insensitively; an unknown option aborts with usage even if
                // earlier pairs were valid, and no product is checked.
                switch (currentToken.ToLower())
                {
                    // A -p value other than fcs or sbe is ignored without error; giving -p twice
                    // with both values selects both products.
                    case "-p":
                        if (string.Compare(currentTokenValue.ToLower(), "fcs") == 0)
                            productCS = true;

                        else if (string.Compare(currentTokenValue.ToLower(), "sbe") == 0)
                            productSBE = true;

                        break;

                    case "-w":
                        workGroup = currentTokenValue;
                        break;

                    case "-t":
                        // The language is lowercased and reaches only the CS check; the SBE call
                        // below relies on the parameter default "en".
                        language = currentTokenValue.ToLower();
                        break;

                    default:
                        Console.WriteLine(errorMessage);
                        return;
                }
            }

            // Products run in a fixed order, CS then SBE, whatever the argument order; a CS
            // failure that checkDatabase catches and prints does not prevent the SBE check.
            if (productCS)
                checkDatabase(new ProductCS(), workGroup, language);

            if (productSBE)
                checkDatabase(new Product("P5", "smp", string.Empty), workGroup);
        }

        // ********************************************************************************** 
        private static void Database_Message(string message)
        {
            // Attached to the data link's Message event during the update so progress text goes
            // straight to the console.
            Console.WriteLine(message);
        }

        // ********************************************************************************** 
        private static void checkDatabase(Product product, string workGroupName, string language = "en")
        {
            Console.WriteLine("> CheckDatabase '" + product.FriendlyName + "'");

            remoteclient.CDComXDLO intfLocalXDLO = new remoteclient.CDComXDLOClass(); /* Local XDLO component CLSID 68E7EE28-1376-45C0-B21C-F445D71ED685: no COM activation under Mono */
            remoteclient.IXDLOCOM intfXDLO = null;
            try
            {
                // The remote XDLO interface is needed later to read the real database accounts; if
                // it cannot be obtained the product is skipped with only the exception text.
                intfXDLO = intfLocalXDLO.GetRemoteXDLO();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }

            // Starts true so that any exception from the work group check below leaves it set and
            // sends the code down the update path.
            bool logicalUnitsModified = true;

            // Get MibeVio database
            BLEDatabase bleDatabase = BLEDatabase.GetInstance();
            try
            {
                // A failure here is printed but does not stop the check.
                bleDatabase.CheckXDLO();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Get the work group provided by the user
            BLEItemDataLinksGroup workGroup = null;
            try
            {
                // An unknown or unreachable work group ends this product's check.
                workGroup = BLEItemDataLinksGroup.GetInstance(workGroupName);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }

            // Initialize  the work group with the default database connection
            workGroup.DataLinks.CheckIsCollectionInitialized();

            Console.WriteLine("> WorkGroup = " + workGroup.Name);

            // Check the workgroup will implies an update of databases 
            try
            {
                Console.WriteLine("> CheckDatabase " + product.FriendlyName);

                // Success means the logical units are already correct and the update block is
                // skipped; on an exception the catch only prints the message.
                workGroup.CheckDatabase(product);

                // The logical units for the current work group are correct
                logicalUnitsModified = false;

                Console.WriteLine("> CheckDatabase " + product.FriendlyName + " : Update not needed.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Find the logical data link
            BLEItemDataLink dataLink = null;
            try
            {
                // The data link is looked up with the product's Name as key; a null result ends
                // the check, and the finally block still runs.
                dataLink = workGroup.DataLinks.Find(new BLEItemKey(product.Name));

                if (dataLink == null)
                {
                    Console.WriteLine("Error : Data link not found !");
                    return;
                }

                if (logicalUnitsModified)
                {
                    // Get real DB accounts
                    remoteclient.IDataLinksGroup povDataLinksGroup = intfXDLO.GetDLGroups().Find(workGroup.Name);
                    // Group and link are matched by name on the remote XDLO side; a null from
                    // either Find raises an exception caught below, which skips both the update
                    // and the product data import.
                    remoteclient.IDataLink povDataLink = povDataLinksGroup.GetDataLinks().Find(dataLink.Name);
                    remoteclient.IDBAccounts intfDBAccounts = povDataLink.GetDBAccounts();

                    DBAccount dbAccount = null;
                    // The remote account collection is indexed from 1 to Count; each pass replaces
                    // dbAccount, so the factory receives the last account, or null when Count is
                    // 0.
                    for (int iAccounts = 1; iAccounts <= intfDBAccounts.Count; iAccounts++)
                    {
                        dbAccount = new DBAccount(intfDBAccounts[iAccounts].Name, intfDBAccounts[iAccounts].Password, intfDBAccounts[iAccounts].AuthorizationType);
                    }

                    DatabaseFactory databaseFactory = dataLink.GetDatabaseFactory(dbAccount);
                    DatabaseProperties databaseProperties = dataLink.CheckDatabaseProperties();

                    // Insert standard scenario in the product in SBE if it does not exist 
                    databaseFactory.SetDefaultScenario(databaseProperties);
                    // Uses the DBA value from the properties read just above.
                    databaseFactory.CheckLogicalUnitsDefaultLocation(databaseProperties, databaseProperties.DBA);

                    // Analyze ModelOperation to know which scripts should be executed
                    // this ModelOperation indicate which scripts have been already exectuted
                    // through system tables : XPARAM or XREVERSION
                    ModelOperation modelOperationToBeExecuted = dataLink.GetModelOperationToBeExecuted();

                    Script[] scriptsToExecute = null;
                    // Two lists are printed: the scripts the factory derives for the operation,
                    // then the operation's own ScriptsToExecute; a null list is skipped, and
                    // scripts already run are tagged "(Executed)".
                    scriptsToExecute = modelOperationToBeExecuted.DatabaseFactory.GetScriptsToExecuteByFactory(modelOperationToBeExecuted);
                    if (scriptsToExecute != null)
                    {
                        foreach (Script script in scriptsToExecute)
                        {
                            Console.WriteLine("> " + script.FileName + (script.WasExecuted ? " (Executed)" : ""));
                        }
                    }

                    scriptsToExecute = modelOperationToBeExecuted.ScriptsToExecute;
                    if (scriptsToExecute != null)
                    {
                        foreach (Script script in scriptsToExecute)
                        {
                            Console.WriteLine("> " + script.FileName + (script.WasExecuted ? " (Executed)" : ""));
                        }
                    }
                    // Subscribed only now, so messages from logical-unit creation and script
                    // execution reach the console; the finally block removes it.
                    dataLink.Message += new MessageHandler(Database_Message);
                    databaseFactory.CheckDatabaseNewLogicalUnits(databaseProperties);

                    // Execute the scripts
                    dataLink.Execute(modelOperationToBeExecuted, true);
                }

                // Product data import applies only to a product named "CS", whether or not an
                // update ran, and uses the language from -t.
                if (product.Name == "CS")
                {
                    // Create the language to use
                    ProductDataCS productDataCS = new ProductDataCS(product, language);

                    // Check the language support, load the Xml data tables
                    // And initialize all the MibeVio product readers
                    dataLink.ImportProductData(productDataCS, true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Guarded because dataLink stays null when Find throws; removing a handler that
                // was never added, as when no update ran, leaves the event unchanged.
                if (dataLink != null)
                    dataLink.Message -= new MessageHandler(Database_Message);
            }
        }
    }
}
