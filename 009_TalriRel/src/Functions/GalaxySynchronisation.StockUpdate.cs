/*
 * Adds item quantities from a table of movement rows onto per-store stock balance rows in the WST
 * table of the mobile database. Keyed by the wdot id, it first reads the first and second tts
 * rows, the ttc row, and the wdot's lot and serial tracking flags, and then walks the item rows.
 * For each row that has a store id, it makes sure a matching WST balance row exists, creating one
 * with zero totals if needed. It then adds the row's ITEMS to ICredit and/or IDebit, as the first
 * tts row's flags say. When the second tts row exists and the item carries WSTOID2, the same
 * create-then-add sequence runs for that second store, and every query opens its own short-lived
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// The items table must have WSTOID, WSTOID2, LOTID, SNID and ITEMS columns, because
        /// reading a missing column throws. The five lookups before the loop run once, so the same
        /// flags and tts rows apply to every item row. An empty items table still runs the lookups
        /// but writes nothing.
        /// </summary>
        public static void UpdateWST(DataTable items, string WarID, string WDotID)
        {
            // Every exception is logged here and then rethrown, so the caller can tell a completed
            // run from one that stopped part-way.
            try
            {
                // Holds the tts row named by wdot.ttsid. Its CREDIT and DEBIT flags decide which
                // balance columns the first store (WSTOID) receives.
                DataTable DtTTS = new DataTable();
                // Holds the tts row named by wdot.ttsid2. If that column is NULL, the subquery
                // yields NULL, id = NULL matches nothing, and this table stays empty, which turns
                // off the whole second-store leg further down.
                DataTable DtTTS2 = new DataTable();
                // Holds the CREDIT and DEBIT columns of the ttc row named by wdot.ttcid.
                DataTable DtTTC = new DataTable();
                // Both flags start false and stay false when no wdot row matches WDotID, since
                // ExecuteScalar then returns null and the parse is skipped.
                bool Islots = false;
                bool IsSN = false;

                // SqlDataAdapter.Fill opens a closed connection itself and closes it again
                // afterwards, so these three reads need no explicit Open.
                using (SqlConnection con = new Connections.Connection().MobileConnection())
                {
                    SqlCommand COMMTTS = new SqlCommand();
                    COMMTTS.Connection = con;
                    COMMTTS.CommandText = @"Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE From tts where id=(Select ttsid from wdot where id=@wdotid)";
                    COMMTTS.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    using (SqlDataAdapter DATTTS = new SqlDataAdapter(COMMTTS))
                    {
                        DATTTS.Fill(DtTTS);
                    }
                }

                using (SqlConnection con = new Connections.Connection().MobileConnection())
                {
                    SqlCommand COMMTTS = new SqlCommand();
                    COMMTTS.Connection = con;
                    COMMTTS.CommandText = @"Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE From tts where id=(Select ttsid2 from wdot where id=@wdotid)";
                    COMMTTS.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    using (SqlDataAdapter DATTTS = new SqlDataAdapter(COMMTTS))
                    {
                        DATTTS.Fill(DtTTS2);
                    }
                }

                using (SqlConnection con = new Connections.Connection().MobileConnection())
                {
                    SqlCommand COMMTTC = new SqlCommand();
                    COMMTTC.Connection = con;
                    COMMTTC.CommandText = @"Select  CREDIT,DEBIT From ttc where id=(Select ttcid from wdot where id=@wdotid)";
                    COMMTTC.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    using (SqlDataAdapter DATTTC = new SqlDataAdapter(COMMTTC))
                    {
                        DATTTC.Fill(DtTTC);
                    }
                }

                using (SqlConnection con = new Connections.Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = con;
                    command.CommandText = @"Select  ISLOTTRACKING from wdot where id=@wdotid";
                    command.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    con.Open();
                    // ExecuteScalar gives null when there is no row, which leaves the flag false.
                    // A SQL NULL comes back as DBNull, whose ToString is an empty string, so
                    // bool.Parse would throw a FormatException. A bit column converts to "True" or
                    // "False", which parses.
                    object o = command.ExecuteScalar();
                    if (o != null)
                    {
                        Islots = bool.Parse(o.ToString());
                    }
                    con.Close();
                }

                using (SqlConnection con = new Connections.Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = con;
                    command.CommandText = @"Select  ISSNTRACKING from wdot where id=@wdotid";
                    command.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    con.Open();
                    object o = command.ExecuteScalar();
                    if (o != null)
                    {
                        IsSN = bool.Parse(o.ToString());
                    }
                    con.Close();
                }

                // Each item row is handled on its own with separate connections and no enclosing
                // transaction. If a later row throws, balances already changed for earlier rows
                // stay changed.
                foreach (DataRow row in items.Rows)
                {
                    // A DBNull WSTOID also turns into an empty string, so such a row is skipped
                    // entirely, including the nested second-store leg.
                    if (!string.IsNullOrEmpty(row["WSTOID"].ToString()))
                    {
                        int count = 0;
                        using (SqlConnection con = new Connections.Connection().MobileConnection())
                        {
                            SqlCommand command = new SqlCommand();
                            command.Connection = con;

                            // The balance key is chosen the same three ways in every query for
                            // this row, so the count, insert and updates all hit one WST row. Lot
                            // wins over serial when both flags are on and both ids are present.
                            // For example, with Islots true but an empty LOTID and IsSN false, the
                            // row falls through to the untracked balance where both LOTID and SNID
                            // are null.
                            if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                            {
                                command.CommandText = @"Select count(1) from WST where wstoid=@wstoid and lotid=@LOTID";
                                // The row's LOTID is passed through CommonFunctions.getMOBID with
                                // the kind "LOT" before matching. The insert and the updates use
                                // the identical conversion, so they compare against the same
                                // value.
                                command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                            }
                            else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                            {
                                command.CommandText = @"Select count(1) from WST where wstoid=@wstoid and SNID=@SNID";
                                command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                            }
                            else
                            {
                                command.CommandText = @"Select count(1) from WST where wstoid=@wstoid and lotid is null and SNID is null";
                            }
                            command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID"].ToString()));
                            con.Open();
                            // count(1) always returns exactly one row, so ExecuteScalar is never
                            // null here. The result is only tested against zero.
                            count = int.Parse(command.ExecuteScalar().ToString());
                            con.Close();
                        }
                        // The balance row has to exist before the additive updates below. An
                        // UPDATE that matches no row changes nothing and raises no error, so
                        // without this insert the quantity would be lost silently.
                        if (count == 0)
                        {
                            // The insert runs on a fresh connection, separate from the count
                            // query. The check and the insert are two independent statements.
                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = con;

                                if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                                {
                                    // New balance rows start with ICredit, IDebit, VCredit and
                                    // VDebit all at 0, so after the adds below a fresh row holds
                                    // exactly this row's ITEMS. This method never changes VCredit
                                    // or VDebit.
                                    command.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,LOTID) values (@wstoid,0,0,0,0,@LOTID)";
                                    command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                }
                                else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                                {
                                    command.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,SNID) values (@wstoid,0,0,0,0,@SNID)";
                                    command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                }
                                else
                                {
                                    command.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                                }
                                command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID"].ToString()));
                                con.Open();
                                command.ExecuteNonQuery();
                                count++;
                                con.Close();
                            }
                        }


                        // Rows[0] throws IndexOutOfRangeException when wdot.ttsid matches no tts
                        // row, and the catch block logs and rethrows it. As an example, with
                        // CREDIT true, DEBIT false and ITEMS 5 on a freshly inserted row, ICredit
                        // becomes 5 and IDebit stays 0. With both flags true, both columns rise by
                        // 5.
                        if (bool.Parse(DtTTS.Rows[0]["CREDIT"].ToString()))
                        {
                            // The key branch below repeats the one used for the existence check,
                            // so the update targets the row just confirmed or inserted.
                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = con;

                                if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                                {
                                    command.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid=@LOTID";
                                    command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                }
                                else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                                {
                                    command.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and SNID=@SNID";
                                    command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                }
                                else
                                {
                                    command.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid is null and SNID is null";
                                }
                                command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID"].ToString()));
                                // ITEMS is passed as the raw cell object, and SqlParameter infers
                                // the SQL type from its CLR type. A DBNull quantity would make
                                // ICredit + NULL evaluate to NULL in SQL.
                                command.Parameters.Add(new SqlParameter("@icredit", row["ITEMS"]));
                                con.Open();
                                command.ExecuteNonQuery();
                                con.Close();
                            }
                        }

                        // This check is independent of the CREDIT check above, so one tts row can
                        // post to both columns, to one, or to neither.
                        if (bool.Parse(DtTTS.Rows[0]["DEBIT"].ToString()))
                        {
                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = con;

                                if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                                {
                                    command.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid=@LOTID";
                                    command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                }
                                else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                                {
                                    command.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and SNID=@SNID";
                                    command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                }
                                else
                                {
                                    command.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid is null and SNID is null";
                                }
                                command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID"].ToString()));
                                command.Parameters.Add(new SqlParameter("@idebit", row["ITEMS"]));
                                con.Open();
                                command.ExecuteNonQuery();
                                con.Close();
                            }
                        }

                        // This second leg runs only when the tts row from wdot.ttsid2 was found.
                        // Unlike the first leg, it is guarded, so a missing second row simply
                        // skips it.
                        if (DtTTS2.Rows.Count > 0)
                        {
                            int count2 = 0;
                            // When WSTOID2 is empty, the second store gets nothing. The first
                            // store's updates for this row have already been applied.
                            if (!string.IsNullOrEmpty(row["WSTOID2"].ToString()))
                            {
                                using (SqlConnection con = new Connections.Connection().MobileConnection())
                                {
                                    SqlCommand command = new SqlCommand();
                                    command.Connection = con;

                                    // The second store uses the same lot-or-serial key as the
                                    // first. Only the store id (WSTOID2) differs, so both stores
                                    // track the same lot or serial number.
                                    if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                                    {
                                        command.CommandText = @"Select count(1) from WST where wstoid=@wstoid and lotid=@LOTID";
                                        command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                    }
                                    else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                                    {
                                        command.CommandText = @"Select count(1) from WST where wstoid=@wstoid and SNID=@SNID";
                                        command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                    }
                                    else
                                    {
                                        command.CommandText = @"Select count(1) from WST where wstoid=@wstoid and lotid is null and SNID is null";
                                    }
                                    command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID2"].ToString()));
                                    con.Open();
                                    // The second store's balance row is looked up independently,
                                    // so it may need creating even when the first store's row
                                    // already existed.
                                    count2 = int.Parse(command.ExecuteScalar().ToString());
                                    con.Close();
                                }
                                if (count2 == 0)
                                {
                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand command = new SqlCommand();
                                        command.Connection = con;

                                        if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                                        {
                                            // As with the first store, a missing balance row is
                                            // created with zero totals so the following additive
                                            // updates have a row to change.
                                            command.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,LOTID) values (@wstoid,0,0,0,0,@LOTID)";
                                            command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                        }
                                        else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                                        {
                                            command.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,SNID) values (@wstoid,0,0,0,0,@SNID)";
                                            command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                        }
                                        else
                                        {
                                            command.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                                        }
                                        command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID2"].ToString()));
                                        con.Open();
                                        command.ExecuteNonQuery();
                                        count2++;
                                        con.Close();
                                    }

                                }

                                // Here DEBIT is applied before CREDIT, which is the reverse of the
                                // first store's order. Each update is a separate addition, so the
                                // final totals are the same either way. For example, with the
                                // first tts row's CREDIT true, the second's DEBIT true and ITEMS
                                // 3, WSTOID gains ICredit 3 and WSTOID2 gains IDebit 3.
                                if (bool.Parse(DtTTS2.Rows[0]["DEBIT"].ToString()))
                                {
                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand command = new SqlCommand();
                                        command.Connection = con;

                                        if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                                        {
                                            command.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid=@LOTID";
                                            command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                        }
                                        else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                                        {
                                            command.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and SNID=@SNID";
                                            command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                        }
                                        else
                                        {
                                            command.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid is null and SNID is null";
                                        }

                                        command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID2"].ToString()));
                                        // The second store receives the same ITEMS quantity as the
                                        // first store. Nothing is scaled or negated between the
                                        // two legs.
                                        command.Parameters.Add(new SqlParameter("@idebit", row["ITEMS"]));
                                        con.Open();
                                        command.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }

                                // If the second tts row has CREDIT set as well, WSTOID2's ICredit
                                // also rises by the full ITEMS, on top of any debit just added.
                                if (bool.Parse(DtTTS2.Rows[0]["CREDIT"].ToString()))
                                {
                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand command = new SqlCommand();
                                        command.Connection = con;

                                        if (Islots && !string.IsNullOrEmpty(row["LOTID"].ToString()))
                                        {
                                            command.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid=@LOTID";
                                            command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                        }
                                        else if (IsSN && !string.IsNullOrEmpty(row["SNID"].ToString()))
                                        {
                                            command.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and SNID=@SNID";
                                            command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                        }
                                        else
                                        {
                                            command.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid is null and SNID is null";
                                        }
                                        // The parameter is still named @wstoid, but it carries
                                        // WSTOID2, so the update reaches the second store's
                                        // balance row.
                                        command.Parameters.Add(new SqlParameter("@wstoid", row["WSTOID2"].ToString()));
                                        command.Parameters.Add(new SqlParameter("@icredit", row["ITEMS"]));
                                        con.Open();
                                        command.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // The failure is written to the console and then recorded through
                // SetError.NewError, tagged with the method name UpdateWST and the exception
                // message.
                Console.WriteLine(ex);
                SetError.NewError("UpdateWST", ex, ex.Message);
                // The bare throw keeps the original stack trace. Statements that already ran are
                // not rolled back, because each one committed on its own connection.
                throw;
            }

        }
    }
}
