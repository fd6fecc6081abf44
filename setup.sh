#!/bin/bash
# Prepares this machine for building, running and testing the suite:
# installs what a clean Debian machine lacks, starts the database server and writes the settings.
set -e
cd "$(dirname "$0")"

need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v mariadbd >/dev/null || need="$need mariadb-server"
command -v xedit >/dev/null || need="$need x11-apps"
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

# The database server that data links point at (stands for SQL Server / Oracle).
if ! mysqladmin -uroot status >/dev/null 2>&1; then
    service mariadb start || (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 1 30); do mysqladmin -uroot status >/dev/null 2>&1 && break; sleep 1; done
fi

# Part 001: keys of the FMT API settings page (the Clint script folders, which its Setting tab shows as links, the
# data folder where unset), and the file where the format run-time stand-in (stubs/CFFMTMODLib) keeps its products,
# families, formats, projects and works.
csharp -e 'var m = Microsoft.Win32.Registry.LocalMachine;
foreach (var p in new[] { @"Software\RALDEVIO\DTS", @"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text" }) m.CreateSubKey(p).Close();
var k = m.CreateSubKey(@"Software\RALDEVIO\Clint\setting");
foreach (var n in new[] { "SCRIPT_PRODUCT", "SCRIPT_PATH" }) if (k.GetValue(n) == null) k.SetValue(n, "/var/lib/fenvatec/");
k.Close();
k = m.CreateSubKey(@"Software\RALDEVIO\Common\apifmt"); k.SetValue("Store", "/var/lib/fenvatec/apifmt.xml"); k.Close();'
# XRTLIBLib stand-in: the configuration store (XlConfiguration) is the file this setting names.
mkdir -p /etc/mono/registry/LocalMachine/software/xrt/xrtlib /var/lib/fenvatec
cat > /etc/mono/registry/LocalMachine/software/xrt/xrtlib/values.xml <<'XML'
<values>
<value name="ConfigurationFile" type="string">/var/lib/fenvatec/XlConfiguration.xml</value>
</values>
XML

# The database server's settings (host, port, the account that stands for a Windows login), read by the
# UMAPILib stand-in, and the data-link service's settings (its store file, its administration host), read
# by the remoteclient stand-in; the local account is made here.
mysql -uroot -e "CREATE USER IF NOT EXISTS 'fenvatec'@'localhost' IDENTIFIED BY 'fenvatec';
    GRANT ALL PRIVILEGES ON *.* TO 'fenvatec'@'localhost' WITH GRANT OPTION;"
mkdir -p /etc/mono/registry/LocalMachine/software/raldevio/dbserver /etc/mono/registry/LocalMachine/software/raldevio/xdlo /var/lib/fenvatec
chmod 1777 /var/lib/fenvatec
cat > /etc/mono/registry/LocalMachine/software/raldevio/dbserver/values.xml <<'XML'
<values>
<value name="Host" type="string">localhost</value>
<value name="Port" type="string">3306</value>
<value name="User" type="string">fenvatec</value>
<value name="Password" type="string">fenvatec</value>
</values>
XML
cat > /etc/mono/registry/LocalMachine/software/raldevio/xdlo/values.xml <<'XML'
<values>
<value name="Store" type="string">/var/lib/fenvatec/xdlo.xml</value>
<value name="AdminHost" type="string">localhost</value>
</values>
XML
# Parts 012/017: the SCAS service's https address (017 App.config, port 8444) takes its certificate from Mono's
# httpcfg store; a self-signed one for localhost is made once.
if ! httpcfg -list 2>/dev/null | grep -q "Port: 8444 "; then
    command -v openssl >/dev/null || DEBIAN_FRONTEND=noninteractive apt-get install -y openssl
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -keyout /tmp/scas.key -out /tmp/scas.pem 2>/dev/null
    openssl x509 -in /tmp/scas.pem -outform DER -out /tmp/scas.cer
    openssl rsa -in /tmp/scas.key -outform PVK -pvk-none -out /tmp/scas.pvk 2>/dev/null
    httpcfg -add -port 8444 -cert /tmp/scas.cer -pvk /tmp/scas.pvk
    rm -f /tmp/scas.key /tmp/scas.pem /tmp/scas.cer /tmp/scas.pvk
fi
# Parts 011 and 007: the address of the conversion web service that the client calls (011 hosted on loopback by
# the README's command), the converter that the service runs (the stand-in stubs/clint4, built into its bin/; it
# reads no script, its folder stands for the scripts' one) and the workgroup whose database meters the service.
csharp -e 'var m = Microsoft.Win32.Registry.LocalMachine;
var k = m.CreateSubKey(@"Software\RALDEVIO\DTS"); k.SetValue("WebServerURL", "http://127.0.0.1:6969/DTS.svc"); k.Close();
k = m.CreateSubKey(@"Software\XRT\CLINT\Setting"); k.SetValue("CLINT4_PATH", "'"$PWD"'/stubs/clint4/bin/"); k.SetValue("SCRIPT_PRODUCT", "'"$PWD"'/stubs/clint4/bin/"); k.Close();
k = m.CreateSubKey(@"Software\XRT\DTS"); k.SetValue("WebServerWorkGroup", "DTS"); k.Close();'
# Part 013: the SQL Server factories check the server from its system database "master".
mysql -uroot -e "CREATE DATABASE IF NOT EXISTS master"
# Part 013: the scripts root of the database factories (DBMS, ends with a separator) and the SQL Server 2008
# client tools, whose stand-ins (stubs/sqlcmd, stubs/SqlServer.Smo) run on the local MariaDB: its version 10.x
# is the one that the SQL Server 2008 factory (major version 10) matches.
DBMS="$(pwd)/013_MibeVioDatabase/dbms/" csharp -e 'var m = Microsoft.Win32.Registry.LocalMachine;
var k = m.CreateSubKey(@"SOFTWARE\RALDEVIO\Common"); k.SetValue("DBMS", System.Environment.GetEnvironmentVariable("DBMS")); k.Close();
k = m.CreateSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\100\Tools\ClientSetup\CurrentVersion"); k.SetValue("CurrentVersion", "10.0"); k.Close();'
# Part 019: the editor that stands for Notepad, which fenvatec.Utils.Notepad starts from this key's default value.
csharp -e 'var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\notepad.exe");
if (k.GetValue("") == null) k.SetValue("", "/usr/bin/xedit"); k.Close();'
