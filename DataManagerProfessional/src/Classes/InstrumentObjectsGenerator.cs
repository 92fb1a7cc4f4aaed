/*
 * Builds a Telerik tree of instruments, their process groups and their channels under a root node
 * supplied by the caller. Both public entry points run a FileDetails query through
 * DataManagerProDatabase and pass the resulting table to GenerateNode. GenerateNode walks the rows
 * and reuses any child that already has the same text, found through CheckNodeExists. It then
 * reorders the channels in each group with SortTreeViewNodes. The remove-data variant also adds a
 * Batch Log child for each instrument returned by BatchData. Nodes are matched by text, so
 * repeated calls on the same root merge into it.
 */
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerProfessional.UI;
using System;
using System.Collections.Generic;
using System.Data;
using Telerik.WinControls.UI;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Class provides the methods to generate treeView for Instrument objects 
    /// </summary>
    internal class InstrumentObjectsGenerator
    {
        /// <summary>
        /// The query leaves out audit, alarm and totalizer log rows and rows with an empty channel
        /// name, so only channel data is shown. Data errors and invalid-operation errors do not
        /// propagate: each is shown in a dialog with its stack trace as the detailed message.
        /// </summary>
        public void GetInstrumentobjectTree(RadTreeNode treeNode)
        {
            try
            {
                string query = "Select InstrumentTag,InstrumentserialNumber,ProcessGroup,ChannelTag,ChannelName from FileDetails " +
                               "where ProcessGroup Not Like 'Audit Log' and ChannelName Not Like 'Alarm Log' and ChannelName Not Like 'Totalizer Log' and ChannelName Not Like ''  " +
                               "group by InstrumentTag,InstrumentserialNumber,ProcessGroup,ChannelTag,ChannelName order by InstrumentserialNumber, ChannelName";
                this.GenerateNode(treeNode, DataManagerProDatabase.GetInstrumentObjectTreefromDB(query));
            }
            catch (DataException dtx)
            {
                MessageBoxDialog msg;
                msg = new MessageBoxDialog();
                msg.Message = dtx.Message;
                msg.DetailedMessage = dtx.StackTrace;
                msg.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("error");
                msg.ShowDialog();
            }
            catch (InvalidOperationException iX)
            {
                MessageBoxDialog msg;
                msg = new MessageBoxDialog();
                msg.Message = iX.Message;
                msg.DetailedMessage = iX.StackTrace;
                msg.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("error");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// This query filters no rows, so log groups and rows with empty channel names reach
        /// GenerateNode. The batch nodes are added after GenerateNode has already sorted, so they
        /// stay in insertion order.
        /// </summary>
        public void GetRemoveDataInstrumentObjectTree(RadTreeNode treeNode)
        {
            try
            {
                this.GenerateNode(treeNode, DataManagerProDatabase.GetInstrumentObjectTreefromDB("Select InstrumentTag,InstrumentserialNumber,ProcessGroup,ChannelTag,ChannelName from FileDetails group by InstrumentTag,InstrumentserialNumber,ProcessGroup,ChannelTag,ChannelName order by InstrumentserialNumber, ChannelName"));
                this.GetBatchInstrument(treeNode);
            }
            catch (DataException dtx)
            {
                Utility.ErrorMessageBox(dtx.Message + dtx.StackTrace);
            }
            catch (InvalidOperationException iX)
            {
                Utility.ErrorMessageBox(iX.Message + iX.StackTrace);
            }
        }

        /// <summary>
        /// The first column must contain '(', because LastIndexOf returns -1 without one and Insert
        /// then throws. A space goes before the last '(', so "TAG(123)" becomes "TAG (123)". That
        /// matches the "tag (serial)" text that GenerateNode gives instrument nodes, so the Batch
        /// Log attaches to the existing instrument node.
        /// </summary>
        private void GenerateBatchNode(RadTreeNode treeNode, DataTable dataTable)
        {
            string cTag = string.Empty;
            string cName = string.Empty;
            RadTreeNode oParentNode = null;
            foreach (DataRow row in dataTable.Rows)
            {
                if (!row[0].ToString().Equals(cTag))
                {
                    cTag = row[0].ToString();
                    int i = cTag.LastIndexOf('(');
                    cTag = cTag.Insert(i, " ");
                    oParentNode = new RadTreeNode(cTag);
                    if (!CheckNodeExists(treeNode, oParentNode.Text))
                    {
                        treeNode.Nodes.Add(oParentNode);
                    }
                    else
                    {
                        string temp = cTag;
                        for (int j = 0; j < treeNode.Nodes.Count; j++)
                        {
                            if (treeNode.Nodes[j].Text == temp)
                            {
                                oParentNode = treeNode.Nodes[j];
                                break;
                            }
                        }
                    }
                    cName = string.Empty;
                }

                // cName is reset but never assigned, so every row whose second column is non-empty
                // reaches this step. CheckNodeExists keeps it to one Batch Log per instrument.
                if (!row[1].ToString().Equals(cName))
                {
                    RadTreeNode node = new RadTreeNode("Batch Log");
                    if (oParentNode != null)
                    {
                        if (!CheckNodeExists(oParentNode, node.Text))
                        {
                            oParentNode.Nodes.Add(node);
                        }
                    }
                    else
                    {
                        // This is reached only when the first row has an empty first column,
                        // because that matches the initial empty cTag and no parent node is
                        // created.
                        oParentNode = new RadTreeNode("Name Missing");
                        treeNode.Nodes.Add(oParentNode);
                        oParentNode.Nodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Columns are read by position: 0 instrument tag, 1 serial number, 2 process group, 3
        /// channel tag, 4 channel name, matching both SELECT lists. The change checks only skip
        /// work for consecutive equal rows, so any repeat that is not adjacent costs an extra
        /// search by text.
        /// </summary>
        private void GenerateNode(RadTreeNode treeNode, DataTable dataTable)
        {
            string iTag = string.Empty, iName = string.Empty, cGroup = string.Empty, cTag = string.Empty;
            RadTreeNode parentNode = null, instrNode = null, cNode = null;
            foreach (DataRow row in dataTable.Rows)
            {
                //check for Instrument Parent Node (If same Tag then again same Name.So check both)
                if (!row[0].ToString().Equals(iTag) || !row[1].ToString().Equals(iName))
                {
                    iTag = row[0].ToString();
                    iName = row[1].ToString();
                    parentNode = new RadTreeNode(iTag + " (" + iName + ")");
                    // The node's Name holds the process group of the row that created it. If an
                    // existing node is reused instead, that node keeps its own earlier Name.
                    parentNode.Name = row[2].ToString();
                    if (!CheckNodeExists(treeNode, parentNode.Text))
                    {
                        treeNode.Nodes.Add(parentNode);
                    }
                    else
                    {
                        // This searches by the same text as CheckNodeExists and swaps in the
                        // existing node, so later groups go under it and not under the new node,
                        // which is never attached.
                        string temp = iTag + " (" + iName + ")";
                        for (int i = 0; i < treeNode.Nodes.Count; i++)
                        {
                            if (treeNode.Nodes[i].Text == temp)
                            {
                                parentNode = treeNode.Nodes[i];
                                break;
                            }
                        }
                    }
                    // Clearing cGroup makes the group step run for every new instrument, even when
                    // its group text equals the previous instrument's.
                    cGroup = string.Empty;
                }

                //check for Instrument Category Node
                if (!row[2].ToString().Equals(cGroup))
                {
                    cGroup = row[2].ToString();
                    instrNode = new RadTreeNode(cGroup);
                    if (parentNode != null)
                    {
                        if (!CheckNodeExists(parentNode, cGroup))
                        {
                            parentNode.Nodes.Add(instrNode);
                        }
                        else
                        {
                            string temp = cGroup;
                            for (int i = 0; i < parentNode.Nodes.Count; i++)
                            {
                                if (parentNode.Nodes[i].Text == temp)
                                {
                                    instrNode = parentNode.Nodes[i];
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This is reached only when the first rows have both an empty tag and an
                        // empty serial. Those match the initial empty strings, so no instrument
                        // node has been made.
                        parentNode = new RadTreeNode("Name Missing");
                        treeNode.Nodes.Add(parentNode);
                        parentNode.Nodes.Add(instrNode);
                    }
                    // Clearing cTag makes the first channel of each new group count as a change.
                    cTag = string.Empty;
                }

                // Whether or not the tag changed, the row goes through the same channel step. That
                // step skips rows tagged OFF, any group named Audit Log and rows with an empty
                // channel name. For example, name "Flow" with tag "FT1" gives "Flow:-FT1", while
                // name "Flow" with no tag gives "Flow".
                if (!row[3].ToString().Equals(cTag) || (string.IsNullOrEmpty(row[3].ToString())))
                {
                    cTag = row[3].ToString();
                    string cName = row[4].ToString();
                    if (cTag != "OFF" && instrNode.Text != "Audit Log")
                    {
                        if (!string.IsNullOrEmpty(cName) && !string.IsNullOrEmpty(cTag))
                        {
                            cNode = new RadTreeNode(cName + ":-" + cTag);
                        }
                        else if (!string.IsNullOrEmpty(cName))
                        {
                            cNode = new RadTreeNode(cName);
                        }
                        else continue;
                        // The raw channel tag is kept in Tag, and it is empty when the row has
                        // none.
                        cNode.Tag = cTag;
                        if (string.IsNullOrEmpty(cTag))
                        {
                            if (!CheckNodeExists(instrNode, cName)) instrNode.Nodes.Add(cNode);
                        }
                        else if (!CheckNodeExists(instrNode, cName + ":-" + cTag)) instrNode.Nodes.Add(cNode);
                    }
                }

                else
                {
                    cTag = row[3].ToString();
                    string cName = row[4].ToString();
                    if (cTag != "OFF" && instrNode.Text != "Audit Log")
                    {
                        if (!string.IsNullOrEmpty(cName) && !string.IsNullOrEmpty(cTag))
                        {
                            cNode = new RadTreeNode(cName + ":-" + cTag);
                        }
                        else if (!string.IsNullOrEmpty(cName))
                        {
                            cNode = new RadTreeNode(cName);
                        }
                        else continue;
                        cNode.Tag = cTag;
                        if (string.IsNullOrEmpty(cTag))
                        {
                            if (!CheckNodeExists(instrNode, cName)) instrNode.Nodes.Add(cNode);
                        }
                        else if (!CheckNodeExists(instrNode, cName + ":-" + cTag)) instrNode.Nodes.Add(cNode);
                    }
                }
            }
            // Sorting happens only after all rows are in, so the order in which nodes were added
            // does not decide the final channel order.
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                SortTreeViewNodes(treeNode);
        }
        /// <summary>
        /// Reorders the children of each group node, which sits two levels below the root. Alarm
        /// Log and Totalizer Log nodes go first, then the rest by ascending number, and nodes with
        /// an equal number keep their relative order. The number is read from the trimmed text
        /// before the first ':'. A five-character prefix gives one character at index 4, any longer
        /// prefix gives two characters from index 4: "ABCD7" gives 7 and "ABCD12" gives 12.
        /// </summary>
        private void SortTreeViewNodes(RadTreeNode treeNode)
        {
            // Any exception, such as a prefix shorter than five characters or non-digit text at
            // index 4, ends the method silently. Groups not yet reached then keep their insertion
            // order.
            try
            {

                foreach (RadTreeNode node in treeNode.Nodes)
                {
                    foreach (RadTreeNode cNode in node.Nodes)
                    {
                        if (cNode != null && cNode.Nodes != null && cNode.Nodes.Count > 1)
                        {
                            SortedDictionary<int, List<RadTreeNode>> sortedList = new SortedDictionary<int, List<RadTreeNode>>();
                            List<RadTreeNode> specialNode = new List<RadTreeNode>();
                            SortedDictionary<int, List<RadTreeNode>>.KeyCollection sKeys = sortedList.Keys;
                            int count = 0;
                            foreach (RadTreeNode pNode in cNode.Nodes)
                            {
                                if (pNode.Text == "Alarm Log" || pNode.Text == "Totalizer Log")
                                {
                                    specialNode.Add(pNode);
                                }
                                else
                                {
                                    string[] processText = pNode.Text.Split(':');
                                    string processno = string.Empty;
                                    if (!string.IsNullOrEmpty(processText[0]))
                                    {
                                        processno = processText[0].Trim().Length == 5 ? processText[0].Trim().Substring(4, 1).Trim() : processText[0].Trim().Substring(4, 2).Trim();
                                    }
                                    if (!string.IsNullOrEmpty(processno))
                                    {
                                        // When no number can be read, count keeps the previous
                                        // node's value, so that node is filed under its
                                        // predecessor's number, or 0 if it is the first.
                                        count = Convert.ToInt32(processno);
                                    }

                                    if (sortedList.ContainsKey(count))
                                    {
                                        sortedList[count].Add(pNode);
                                    }
                                    else
                                    {
                                        List<RadTreeNode> temp = new List<RadTreeNode>();
                                        temp.Add(pNode);
                                        sortedList.Add(count, temp);
                                    }
                                }
                            }
                            // sKeys is a live view of sortedList's keys. With only one distinct
                            // number, or none, the children are left as they were, special nodes
                            // included.
                            if (sKeys.Count > 1)
                            {
                                cNode.Nodes.Clear();
                                if (specialNode.Count > 0)
                                {
                                    foreach (RadTreeNode sNode in specialNode)
                                    {
                                        cNode.Nodes.Add(sNode);
                                    }
                                }
                                foreach (KeyValuePair<int, List<RadTreeNode>> val in sortedList)
                                {
                                    foreach (RadTreeNode eNode in val.Value)
                                    {
                                        cNode.Nodes.Add(eNode);
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Data errors from the batch query are shown and swallowed, so the instrument tree built
        /// before this call stays in place.
        /// </summary>
        private void GetBatchInstrument(RadTreeNode treeNode)
        {
            try
            {
                this.GenerateBatchNode(treeNode, BatchData.GetBatchInstrumentfromDb());
            }
            catch (DataException dtx)
            {
                Utility.ErrorMessageBox(dtx.Message + dtx.StackTrace);
            }
        }

        /// <summary>
        /// Checks direct children only, with a case-sensitive ordinal comparison and one linear
        /// scan per call.
        /// </summary>
        private static bool CheckNodeExists(RadTreeNode treeNode, string nodeText)
        {
            foreach (RadTreeNode node in treeNode.Nodes)
                if (node.Text.Equals(nodeText))
                    return true;

            return false;
        }
    }
}
