-- The invoicing database that navonline.json's queries read (SQLite; reached through the Access ODBC driver
-- stand-in in stubs/AccessOdbc). Create it with: sqlite3 navonline.db < NAVOnlineSzamlaCLI/navonline.sql
-- NavStatus holds InvoiceStatusTypeExtended: 1 to send, 2 sent (delivered), 3 received, 4 processing,
-- 5 done, 6 done with warnings, 7 aborted, 8 communication error, 9 saved.

-- The operator: the supplier of every invoice
create table uzemelteto (
    SupplierName varchar(512) not null,
    SupplierTaxNumber varchar(13) not null,
    SupplierGroupMemberVatNumber varchar(13),
    SupplierCommunityVatNumber varchar(13),
    SupplierBankAccountNumber varchar(34),
    SupplierCountryCode varchar(2) not null,
    SupplierPostalCode varchar(10) not null,
    SupplierCity varchar(255) not null,
    SupplierAdditionalAddressDetail varchar(255) not null
);

-- Outbound invoices; a storno has storno = 1 and the number of the invoice it cancels in OriginalInvoiceNumber
create table szamla (
    szamlasor integer primary key,
    invoicenumber varchar(50) not null unique,
    OriginalInvoiceNumber varchar(50),
    storno integer,
    InvoiceIssueDate date not null,
    InvoiceDeliveryDate date,
    PaymentDate date,
    PaymentMethod varchar(15),
    CurrencyCode varchar(3) not null default 'HUF',
    ExchangeRate numeric not null default 1,
    InvoiceNetAmount numeric not null,
    InvoiceVatAmount numeric not null,
    InvoiceGrossAmount numeric not null,
    CustomerName varchar(512),
    CustomerTaxNumber varchar(13),
    CustomerGroupMemberTaxNumber varchar(13),
    CustomerCommunityVatNumber varchar(15),
    CustomerBankAccountNumber varchar(34),
    CustomerCountryCode varchar(2),
    CustomerPostalCode varchar(10),
    CustomerCity varchar(255),
    CustomerAdditionalAddressDetail varchar(255),
    NavStatus integer not null default 1,
    NavErrors text,
    LastTransactionId varchar(30),
    LastTransactionIndex integer
);

-- Invoice lines
create table szamlatetel (
    tetelsor integer primary key,
    szamlasor integer not null references szamla (szamlasor),
    LineNumber integer not null,
    LineDescription varchar(512) not null,
    LineNature varchar(15) not null default 'PRODUCT',
    Quantity numeric not null,
    UnitOfMeasure varchar(50) not null,
    UnitPrice numeric not null,
    DiscountRate numeric not null default 0,
    LineNetAmount numeric not null,
    VatCode varchar(10),
    VatPercentage numeric not null default 27,
    LineVatAmount numeric not null,
    LineGrossAmountNormal numeric not null,
    DepositIndicator integer not null default 0,
    IntermediatedService integer not null default 0,
    ObligatedForProductFee integer not null default 0,
    ProductStream varchar(15),
    ProductFeeWeight numeric,
    TakeoverReason varchar(8),
    TakeoverAmount numeric
);

-- Product codes of invoice lines (NavTetelSorszam is the line's LineNumber)
create table termekkod (
    szamlasor integer not null references szamla (szamlasor),
    NavTetelSorszam integer not null,
    ProductCodeCategory varchar(8) not null,
    ProductCodeValue varchar(255) not null
);

-- Product fee content of invoice lines; NavVisszaigenylesRaktar is REFUND or DEPOSIT
create table termekdij (
    szamlasor integer not null references szamla (szamlasor),
    NavTetelSorszam integer not null,
    ProductCodeCategory varchar(8) not null,
    ProductCodeValue varchar(255) not null,
    ProductFeeQuantity numeric not null,
    ProductFeeMeasuringUnit varchar(8) not null,
    ProductFeeRate numeric not null,
    ProductFeeAmount numeric not null,
    NavVisszaigenylesRaktar varchar(8) not null
);

-- Technical annulments of invoices NAV has accepted; kod is an AnnulmentCodeType, ok the reason
create table ervenytelenites (
    szamlasor integer primary key,
    invoicenumber varchar(50) not null,
    kod varchar(32) not null,
    ok varchar(1024) not null,
    NavStatus integer not null default 1,
    NavErrors text,
    LastTransactionId varchar(30),
    LastTransactionIndex integer
);
