-- A table of orders for the ODBC walk-through (SQLite).
CREATE TABLE Orders (OrderID TEXT PRIMARY KEY, OrderDate TEXT, Status TEXT, FullName TEXT, Address1 TEXT,
  City TEXT, State TEXT, Zip TEXT, Country TEXT, MailClass TEXT, Weight REAL, TrackNumber TEXT, Postage TEXT, MailDate TEXT);
INSERT INTO Orders VALUES ('B-2001', date('now', '-2 days'), 'N', 'Grace Hopper', '3747 Ridge Ave', 'Philadelphia', 'PA', '19132', 'US', 'P', 12, NULL, NULL, NULL);
INSERT INTO Orders VALUES ('B-2002', date('now', '-1 days'), 'N', 'Alan Turing', '4 Pine St', 'Denver', 'CO', '80201', 'US', 'F', 3, NULL, NULL, NULL);
INSERT INTO Orders VALUES ('B-2003', date('now', '-1 days'), 'P', 'Printed Already', '1 Elm St', 'Boston', 'MA', '02101', 'US', 'P', 8, '9400111', '7.50', NULL);
INSERT INTO Orders VALUES ('B-2004', date('now', '-40 days'), 'N', 'Old Order', '2 Oak St', 'Austin', 'TX', '73301', 'US', 'P', 4, NULL, NULL, NULL);
